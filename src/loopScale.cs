/*
 * Pulses the scale: count advances by speed per second, its sine is added to each axis of scale,
 * and the current scale moves gradually toward that result times transisitionState.
 */
using UnityEngine;

public class loopScale : MonoBehaviour {

	// Use this for initialization
	public float speed;
	public float count;
	public Vector3 scale;
	Transform thisTransform;
	public float transisitionState=1;
	void Start () 
	{
		thisTransform=transform;
	}
	
	// Update is called once per frame
	void Update () 
	{
		count=count+speed*Time.deltaTime;
		float v=Mathf.Sin(count);
		Vector3 vTemp=(scale+new Vector3(v,v,v))*transisitionState;
			
		thisTransform.localScale=Vector3.MoveTowards(thisTransform.localScale,vTemp,Time.deltaTime*10);
	}
}
