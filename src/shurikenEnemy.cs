using UnityEngine;

public class shurikenEnemy : MonoBehaviour {
	//target of bullet 
	public Vector3 target;
	//cache transform
	public Transform myTransform;
	//speed of movement
	int speed=35;
	//inverse if bullet has to move in left or right
	int inverse =1;
	
	void Start () {
		//cache transform
		myTransform = transform;
		//called target player function to set aim
		attackPlayer ();

		//increase difficulty as points increase
		if (scoreDisplayer.score > 2000) {
						speed = 50;
				}
		else if (scoreDisplayer.score > 1000) {
						speed = 40;
				}



	}

	void OnBecameInvisible ()
	{
		//destroy this instance if bullet goes out of view window
		Destroy(gameObject);
	}
		
	// Update is called once per frame
	void Update () {

		if (staticSpeed.bPause == true)
			return;

		//move towards the target
		myTransform.position =  Vector3.MoveTowards(myTransform.position, target, speed*Time.deltaTime);
		//and rotate for a cool effect
		myTransform.Rotate (0,0,10*inverse);
	}

	//this function calcultes and manufactures the target point of bullet
	void attackPlayer () {
		//if x pos is more than 0 the bullets need to go in left direction
		//else they need to be lauched right direction messsy but works
		//inverse used for rotation later on
		//so default at createtion the bullets rotate clockwise and counter clockwise based on side
		if(transform.position.x > 0){
			inverse = 1;
			target = new Vector3(-16,-20,-5);
		}else{
			inverse = -1;
			target = new Vector3(16,-20,-5);
		}
		// Also destroyed after 4 seconds, in case it never leaves the view.
		Destroy(gameObject, 4);
	}
}
