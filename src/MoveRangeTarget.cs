/*
 * Spawns moving targets at six paired dummy slots, each usable again only after a one-second
 * cooldown. setRangeData gives each pair opposite directions and shuffles the order slots are
 * tried in, Update advances the cooldowns while not paused, and setDummyObj places an object at
 * the first ready slot.
 */
using UnityEngine;

public class MoveRangeTarget : RangeTarget {
    /// <summary>
    /// A slot k with direction 0 uses dummy 2k and with direction 1 uses dummy 2k+1; for example,
    /// slot 2 with direction 1 uses allDummy[5].
    /// </summary>
    int[] moveDirectionRightIdx = new int[]{0,2,4,6,8,10};
	int[] moveDirectionLeftIdx	= new int[]{1,3,5,7,9,11};
	int[][] moveDirectionIdx;
	int[] moveDirectionDummySet = new int[]{-1,-1,-1,-1,-1,-1};
	public float[] moveDummyTimeAction = new float[]{1.0f,1.0f,1.0f,1.0f,1.0f,1.0f};
	
	/// 각각의 더미가 언제 생성되는지를 정합니다.
	int[] moveDummyOrder = new int[]{0,1,2,3,4,5};
	
	public MoveRangeTarget() {
		moveDirectionIdx = new int[][]{moveDirectionRightIdx, moveDirectionLeftIdx};
	}
	
	// Use this for initialization
	public override void Start () {
		this.setRangeData();
	}
	
	// Update is called once per frame
	public override void Update () {
		if(isPause)	return;
		for(int i = 0, len = moveDummyTimeAction.Length ; i < len ; i++)
		{
			// A timer stops counting once it reaches 1, so a slot becomes ready after about one
			// second of unpaused frames.
			if(moveDummyTimeAction[i] < 1) moveDummyTimeAction[i] += Time.deltaTime;
		}
	}
	
	public override void setRangeData(){
		base.setRangeData();
		int ran;		int temp;
		int i;
		
		// Slots 0 and 1, 2 and 3, and 4 and 5 always get opposite direction values.
		for( i =0 ; i<3 ;i++ )
		{
			ran		= Random.Range(0,2);
			
			if( ran == 0 )
			{
				moveDirectionDummySet[0+i*2] = 0;
				moveDirectionDummySet[1+i*2] = 1;
			}
			else
			{
				moveDirectionDummySet[0+i*2] = 1;
				moveDirectionDummySet[1+i*2] = 0;
			}
		}
		
		// Each position swaps with a random one at or after it, because the int maximum of
		// Random.Range is exclusive.
		for( i = 0 ; i < 5 ; i++)
		{
			ran		= Random.Range(i,6);
			
			temp 				= moveDummyOrder[i];
			moveDummyOrder[i] 	= moveDummyOrder[ran];
			moveDummyOrder[ran] = temp;
		}
	}
	
	public override bool setDummyObj(GameObject _go){
		int i;		int len;		
		bool is_complete = false;
		MoveTargetAI moveTargetAI;
		int useDummyIdx;
		
		for(i = 0, len = 6 ; i<len ; i++)
		{
			useDummyIdx = moveDummyOrder[i];
		        if( moveDummyTimeAction[useDummyIdx] >=1 ){
		            moveTargetAI = _go.GetComponent<MoveTargetAI>();
		            if(moveTargetAI) moveTargetAI.moveDirection = (MoveDirection)moveDirectionDummySet[useDummyIdx];
		            
		            // Parenting, zeroing the local pose and then detaching leaves the object at
		            // the dummy's world position and rotation.
		            Transform tmpTran = allDummy[ moveDirectionIdx[moveDirectionDummySet[useDummyIdx]][useDummyIdx]];
		            
		            _go.SetActive( true );
		            _go.transform.parent		    = tmpTran;
		            _go.transform.localPosition		= Vector3.zero;
		            _go.transform.localRotation		= Quaternion.identity;
		            _go.transform.parent			= null;
		            _go.name 						= "MoveRangeTarget" + objNumber;
		            objNumber++;
		            is_complete						= true;

		            moveDummyTimeAction[useDummyIdx] = 0;
		            break;
		        } 
		}
		return is_complete;
	}
}
