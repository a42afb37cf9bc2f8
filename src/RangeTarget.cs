/*
 * Places spawned objects on randomly chosen free dummy points and tracks the training state that
 * gates spawning. dummyObj mirrors allDummy, recording which point each placed object took, and
 * objNumber counts placements, which subObjNumber lowers. setRangeData resets the count and sets
 * READY, gameStart sets RUN, and canAddObjet is true only in RUN or RUN2.
 */
using UnityEngine;

public class RangeTarget : MonoBehaviour {
	public Transform[] allDummy;
	public int objNumber;
	public GameObject[] dummyObj;
	public static int TRAINING_STATE_INIT = 0;
	public static int TRAINING_STATE_INIT2 = 1;
	public static int TRAINING_STATE_READY = 2;
	public static int TRAINING_STATE_RUN = 3;
	public static int TRAINING_STATE_RUN2 = 4;
	public static int TRAINING_STATE_AGAIN = 5;
	public static int TRAINING_STATE_GAMEOVER = 9;
	
	public int trainigGameState;
	protected bool isPause;
	public GameObject[] currentLifeDeadObject;
	
	// Use this for initialization
	public virtual void Start () {
		// Start must run before setDummyObj, which reads the length of dummyObj.
		dummyObj	= new GameObject[allDummy.Length];
		objNumber	= 0;
	}
	
	public virtual void Update () {
	}
	
	public virtual void Pause(){
		isPause = true;
	}
	public virtual void Resume(){
		isPause = false;
	}
	
	public virtual void gameStart(){
		trainigGameState = TRAINING_STATE_RUN;
	}
	
	public virtual void setRangeData(){
		objNumber	= 0;
		trainigGameState	= TRAINING_STATE_READY;
	}
	
	public virtual bool canAddObjet(){
		return (trainigGameState == TRAINING_STATE_RUN || trainigGameState == TRAINING_STATE_RUN2) ;
	}
	
	public virtual bool canInitObject(){
		return (trainigGameState == TRAINING_STATE_INIT2 );
	}
	
	/// return is_complete 마지막에 이동할 상위 오브젝트에 이동하는 더미객체를 자리 배치함 ex) item 추가
	public virtual bool setDummyObj(GameObject _go){
	    int[] null_Array;
	    
	    int ran;
	    int totalNum	= 0;
		bool is_complete = false;
		int i;
		
		if(objNumber < dummyObj.Length){
		    // The array is sized for the free points that objNumber implies, and the scan stops
		    // once it is full.
		    null_Array	= new int[dummyObj.Length - objNumber];
		    
		    for(i = 0 ; i<dummyObj.Length ; i++){
				if(dummyObj[i] == null){
					null_Array[totalNum++]	= i;
					if(totalNum >= null_Array.Length)
						break;
				}
		    }
		
		    i		= 0;		totalNum=0;
			// Random picks are tried up to 1000 times, then the listed indices are tried in order,
			// and the loop ends without a placement once all of them are used.
			while(true){
				ran	= null_Array[Random.Range(0, null_Array.Length)];
				
				if(++i > 1000){
					if(totalNum >= null_Array.Length)
						break;
					ran = null_Array[totalNum++];
				}
				
			    if( dummyObj[ran] == null )
			    {
			        dummyObj[ran] 					= _go;
			    
			        _go.transform.parent				= allDummy[ran];
			        _go.transform.localPosition		= Vector3.zero;
			        _go.transform.localRotation		= Quaternion.identity;
			        _go.transform.parent				= null;
			        _go.name 						= "RangeTarget" + objNumber;
			        objNumber++;
			        is_complete						= true;
			        break;
			    }
			}
		}
		
		return is_complete;
	}
	
	public virtual void subObjNumber(){
		objNumber--;
	}
	
	public virtual int getObjNumber(){
		return objNumber;
	}
	
	public virtual void setCanInitState(){
		trainigGameState = TRAINING_STATE_INIT2;
	}
}
