using UnityEngine;

public class simpleRotate : MonoBehaviour {

	// Use this for initialization
	public Vector3 speedDir;
	Transform thisTrans;
	void Start () 
	{
		thisTrans=transform;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// speedDir is in degrees per second on each axis.
		thisTrans.Rotate(speedDir*Time.deltaTime);
	}
}
