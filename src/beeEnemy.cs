using UnityEngine;

public class beeEnemy : MonoBehaviour
{
	public Vector2 uvAnimationRate = new Vector2(1.0f, 0.0f);
	public string textureName = "_MainTex";
	
	Vector2 uvOffset = Vector2.zero;
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The offset grows without bound; Time.deltaTime makes the scroll rate per second, not per
		// frame.
		uvOffset += (uvAnimationRate * Time.deltaTime);
		renderer.material.SetTextureOffset (textureName, uvOffset);
	}
}
