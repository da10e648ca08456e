using UnityEngine;

public class shildrotate : MonoBehaviour {

	//the obj in this case player using it 
	private GameObject pyobj;

	//player script
	private player py;

	//rotatespeed
	public float rotatespeed = 6.0F;
	
	// Use this for initialization
	void Start () {
		//cache objects
		pyobj =  transform.parent.gameObject;
		//cache player script
		py =(player)pyobj.GetComponent(typeof(player));
	}
	
	// Update is called once per frame
	void Update () {

		if (staticSpeed.bPause == true)
			return;

		//the for spriteAnimation
		//shield is attached to player so it relatively rotates 
		//with the player be it left or right
		if(py!=null)
		{
		//cache the atttached parent variale is d player ls
		if(py.isLeft){
		transform.RotateAround (transform.forward,Time.deltaTime*-rotatespeed);
		}else{

			transform.RotateAround (transform.forward,Time.deltaTime*rotatespeed);
		}

		}

	}
}
