using UnityEngine;

public class MoveTargetAI : MonoBehaviour {
	public Transform myTransform;
	public MoveDirection moveDirection;
	public float speed = 10.0f;
	
	// Use this for initialization
	public virtual void Start () {
		myTransform	= transform;
	}
	
	// Update is called once per frame
	public virtual void Update () {
		Vector3 pos = myTransform.position;
		if(moveDirection == MoveDirection.Right){
			// Right moves toward negative X in world space.
			pos.x	= pos.x - speed * Time.deltaTime;
		}else{
			pos.x	= pos.x + speed * Time.deltaTime;
		}
		myTransform.position	= pos;
	}
}
