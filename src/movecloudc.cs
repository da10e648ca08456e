using UnityEngine;

public class movecloudc : MonoBehaviour {
	
	public float speed;
	Transform trans;
	// Use this for initialization
	void Start () {
		trans = this.transform;
	}
	
	// Update is called once per frame
	void Update () {
		if (staticSpeed.bPause){
			return;
		}
		// Clouds wrap from x < -18 back to x = 18 for an endless loop.
		if(transform.position.x < -18){
			transform.position = new Vector3(18,transform.position.y,transform.position.z);
		}
		// Moves in local space; speed is negative to move left.
		transform.Translate(speed*Time.deltaTime,0,0);
	}
}
