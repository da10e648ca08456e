using UnityEngine;

public class shieldPosition : MonoBehaviour {
	//player target
	public Transform target;
	//cache this transform for speed
	Transform thisTransform;
	//velocity for smooth dampen
	private Vector2 velocity;
	//for sin function
	public float speed;
	//count for sin fn
	public float count;
	//target position
	public Vector3 targetPosition;
	//smooth dampen time
	public float smoothTime = 0.3F;
	//global rotatespeed
	public float rotateSpeed = -60.0F;
	//for showing the demo
	public static int transisitionState = 0;

	// Use this for initialization
	void Start () {
		//cache transform
		thisTransform = transform; 
	}

	// Update is called once per frame
	void Update () {
		//cache target position
		targetPosition = target.position;

		//rotate according to direction
	
		if(thisTransform.localScale.x >3){
		// Spin direction depends on which side of x = 5 the target is.
		if(targetPosition.x>5){
		thisTransform.Rotate(0,0,-rotateSpeed);
		}
		else{
			
		thisTransform.Rotate(0,0,+rotateSpeed);
		
		}
		}
		//update
		thisTransform.position =targetPosition;
		
		count+=speed*Time.deltaTime;
		float sinVal = Mathf.Sin(count);

		//localscale to make the shield bigger
		Vector3 myScale = (new Vector3(7.1f,7.1f,7.1f) +  new Vector3(sinVal,sinVal,sinVal))*transisitionState;
		// Scale moves at most 10 units per second, so growing from 0 to about 7 takes roughly 0.7
		// seconds.
		Vector3 newPos = Vector3.MoveTowards(thisTransform.localScale,myScale, (Time.deltaTime*10.0f));
		thisTransform.localScale = newPos;
	}
}
