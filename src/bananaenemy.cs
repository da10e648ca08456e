using UnityEngine;

public class bananaenemy : MonoBehaviour
{
	
	// Use this for initialization
	void Start ()
	{
		myTransform = transform;
		attackPlayer ();
		// Above 2000 points the speed is 50, above 1000 it is 40, and otherwise it stays at the
		// default 30.
		if(scoreDisplayer.score>2000)speed=50;
		else if(scoreDisplayer.score>1000)speed=40;	
	}
	
	void OnBecameInvisible ()
	{
		Destroy (gameObject);
	}
	
	// Update is called once per frame
	void Update ()
	{
		myTransform.position = Vector3.MoveTowards (myTransform.position,target, speed*Time.deltaTime);
		myTransform.Rotate (0, 0, 10*inverse); //rotate the banana 10 degrees on the z-axis to make it look like it's spinning
	}
	
	void attackPlayer ()
	{
		// A banana spawned right of centre flies to the lower left and spins one way, otherwise it
		// mirrors.
		if(transform.position.x>0){
			inverse=1;
			target=new Vector3 (-16, -16, -5);
		}else{
			inverse=-1;
			target=new Vector3 (16, -16, -5);
		}

		print ("bana pos="+transform.position+",target="+target);
		// It is destroyed after four seconds even if it never leaves the screen.
		Destroy (gameObject, 4);
	}
	
	public Transform myTransform;
	private int speed=30;
	private int inverse=1;
	public Vector3 target;
}
