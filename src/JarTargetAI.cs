using UnityEngine;

/// <summary>
/// Scores and removes a jar once it has lain still for timeToFall seconds or, once flagged, has
/// been off the table that long, or has dropped below outPosY.
/// </summary>
public class JarTargetAI : MonoBehaviour {
	public float timeToFall  = 2.0f;
	float timeToFallCnt = 0;
	
	public bool isExitTable;
	Transform myTransform;
	public float outPosY = -4.0f;
	
	bool isDead = false;
	bool isLieDown = false;
	
	public float eulerAnglesX = 270;
	public Vector3 beforeeulerAngles;
	
	// Use this for initialization
	public virtual void Start () {
		myTransform				= transform;
		eulerAnglesX 			= myTransform.localEulerAngles.x;
		beforeeulerAngles		= myTransform.localEulerAngles;
	}
	
	// Update is called once per frame
	public virtual void Update () {
		if(isExitTable || isLieDown){
			timeToFallCnt += Time.deltaTime;
			
			if(timeToFallCnt > timeToFall){
				getScore();
			}
		}else{
			// Lying down is only tested when the rotation is unchanged since last frame, so a jar
			// still tumbling never counts.
			if(beforeeulerAngles == myTransform.localEulerAngles){
				float currEulerAngleX = myTransform.localEulerAngles.x;
				if(currEulerAngleX >= eulerAnglesX){ 
					// A resting X angle 45 degrees or more from the starting angle counts as lying
					// down, e.g. start 270 gives 225 or less and 315 or more.
					if(currEulerAngleX >= eulerAnglesX+45) isLieDown = true;
				}
				else if(currEulerAngleX <= eulerAnglesX){ 
					if(currEulerAngleX <= eulerAnglesX-45) isLieDown = true;
				}
			}else{
				// Any rotation change restarts the stillness check but not the timer.
				beforeeulerAngles = myTransform.localEulerAngles;
				isLieDown = false;
			}
		}
		
		if(myTransform.position.y < outPosY){
			getScore();
		}
	}
	
	public virtual void getScore(){
		// isDead makes scoring happen once even if both the timer and the fall height trigger.
		if(isDead == false){
			isDead = true;
			ConstInstance.gameControl.killNpc(gameObject,false,false,false,false,false);
			Destroy(gameObject);
		}
	}
	
	public virtual void setExitTable(bool y_n){
		isExitTable 	= y_n;
		// Entering or leaving the table restarts the fall timer.
		timeToFallCnt 	= 0;
	}
}
