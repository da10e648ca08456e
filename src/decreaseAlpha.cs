using UnityEngine;

public class decreaseAlpha : MonoBehaviour {

	// Use this for initialization
	public Material mat;
	public Transform PlayerTransform;
	private float alphaCount;
	void Start () 
	{
		// Uses the instance material so fading this object does not change others sharing the
		// material.
		mat=renderer.material;		
	}
	
	// Update is called once per frame
	void Update () 
	{
		mat.color=new Color(1,1,1,alphaCount);
		// Above height 9 the object fades to about 0.1; otherwise it fades back in, at 0.03 per
		// frame, so the speed depends on frame rate.
		if(PlayerTransform.position.y>9)
		{
			if(alphaCount>0.1f)
			{
				alphaCount-=0.03f;		
			}

		}
		else
		{
			if(alphaCount<1)
			{
				alphaCount+=0.03f;	
			}
		}
	}
}
