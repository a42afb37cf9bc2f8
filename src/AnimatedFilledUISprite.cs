/*
 * Drives a Filled UISprite's fillAmount in animationStep discrete steps. It either plays once over
 * a duration and then deactivates, or loops endlessly. Awake checks the sprite and works out the
 * step size. Start, animateOnce or animateLoop reset the state, and Update advances it.
 */
using UnityEngine;

[System.Serializable]
public class AnimatedFilledUISprite : MonoBehaviour {
	public int animationStep = 8;
	public bool playOnce = true;
	public float framesPerSecond = 2f;
	public float realTime=0f;
	
	private int index = -1;
	
	private UISprite uiSprite;
	
	/// <summary>
	/// animationInterval is the fill added per step, so 8 steps give 0.125. playOnceTime adds up
	/// the scaled seconds spent in once mode.
	/// </summary>
	private float animationInterval, playOnceTime=0;
	
	// Use this for initialization
	virtual public void Awake () {
		uiSprite = GetComponent(typeof(UISprite)) as UISprite;
		// If no UISprite is found, or it is not Filled, uiSprite stays null and Update does
		// nothing.
		if (uiSprite == null)
		{
			if(Debug.isDebugBuild) Debug.LogError("AnimatedFilledUISprite can find UISprite!");
		}
		else if (uiSprite.type != UISprite.Type.Filled)
		{
			if(Debug.isDebugBuild) Debug.LogError("AnimatedFilledUISprite Type must be Type.Filled!");
			uiSprite = null;
		}
		else	animationInterval = 1f / animationStep;
	}
	
	// Use this for after awake done
	virtual public void Start () {
		if(playOnce)	animateOnce (framesPerSecond);
		else		animateLoop (framesPerSecond);
	}

	virtual public void SetPlayOnceTime(float time)
	{
		playOnceTime=time;	realTime = Time.realtimeSinceStartup;
	}
	
	///時間結束會關閉自己
	virtual public void animateOnce(float playTime)
	{
		framesPerSecond = playTime;
		index = -1;		playOnceTime = 0;
		playOnce = true;	realTime = Time.realtimeSinceStartup;
		
		Update();
	}
	
	virtual public void animateLoop(float playTime)
	{
		framesPerSecond = playTime;
		index = -1;		playOnce = false;
		Update();
	}
	
	virtual public void Update () {
		if (!uiSprite)	return;
		
		int currIndex;

			if(playOnce)
			{
				// realTime holds the previous timestamp, and the delta since then is multiplied by
				// timeScale.
				realTime = (Time.realtimeSinceStartup - realTime) * Time.timeScale;
				playOnceTime += realTime;		realTime = Time.realtimeSinceStartup;
				
				if(playOnceTime > framesPerSecond)
				{
					this.gameObject.active = false;
					return;
				}
				// Here framesPerSecond acts as the total duration: with 8 steps and 2, at 0.6 s
				// the index is (int)(0.6*8/2)=2, so the fill is 0.375.
				currIndex = (int)( playOnceTime * animationStep / framesPerSecond );
			}
			else
			{
				currIndex = (int)(Time.time * framesPerSecond);
			}
		
		if(currIndex != index)	index = currIndex;
		else 			return;
		
		index %= animationStep;
		
		float val = (index + 1) * animationInterval;
		uiSprite.fillAmount = val;
	}
}
