/*
 * Plays a UISpriteAnimation object for a fixed time after a click, optionally swapping this
 * object's UISprite to another sprite name meanwhile. Start caches the sprite and its original
 * name, passes the frame rate on and hides the animation; Update then times playback and restores
 * everything.
 */
using UnityEngine;
using System;

[Serializable]
public class UISpriteAnimationHandler : MonoBehaviour
{
	public string changeSpriteName = string.Empty;
		
	public UISpriteAnimation uiSpriteAnimation;

	public int framesPerSecond = 3;
	
	public float animationTime = 3f;

	public bool disableWhenFinish;
	
	private UISprite uiSprite;
	
	private string currentSpriteName;
	
	private float animationTimePass;

	private bool isPlay;
	
	public void Start() 
	{
		uiSprite = (UISprite)GetComponent(typeof(UISprite));
		currentSpriteName = uiSprite.spriteName;
						
		uiSpriteAnimation.framesPerSecond = framesPerSecond;
		uiSpriteAnimation.gameObject.SetActive(false);
	}
	
	public void Update() 
	{
		if(isPlay)
		{
			animationTimePass += Time.deltaTime;
			
			// With this flag set, the animation hides as soon as it stops playing, even before
			// animationTime runs out.
			if(this.disableWhenFinish && !uiSpriteAnimation.isPlaying)
				uiSpriteAnimation.gameObject.SetActive(false);
			
			if(animationTimePass > animationTime) 
			{
				isPlay = false;
				uiSpriteAnimation.gameObject.SetActive(false);
				// The restored name is the one captured in Start, which is never updated
				// afterwards.
				if(changeSpriteName != string.Empty)
					uiSprite.spriteName = currentSpriteName;
			}
		}
	}
	
	public void OnClick()
	{
		if(Debug.isDebugBuild)
			Debug.Log("UISpriteAnimationHandler OnButtonClick");
		
		// Clicks during playback are ignored and do not restart the timer.
		if(!isPlay)
		{
			isPlay = true;
			animationTimePass = 0;		
			
			if(changeSpriteName != string.Empty)
				uiSprite.spriteName = changeSpriteName;
			
			uiSpriteAnimation.Reset();
			uiSpriteAnimation.gameObject.SetActive(true);			
		}
	}
}
