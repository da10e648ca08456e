using UnityEngine;

public class flyEnemyc : MonoBehaviour
{
	public Material mat;
	/// <summary>
	/// The sheet is split into a uvAnimationTileX by uvAnimationTileY grid of equal tiles.
	/// </summary>
	public int uvAnimationTileX = 24; //24 is the number of sprites in your row
	public int uvAnimationTileY = 1;
	
	public float framesPerSecond=10;
	// Use this for initialization
	void Start ()
	{
		mat = renderer.material;
		// It hovers for two seconds before choosing a side, and can only be destroyed 0.3 s later.
		Invoke("attackPlayer", 2);
		Invoke("canBeKilled",2.3f);
		myTransform = transform;
		target = myTransform.position;
		previousPosition=transform.position;
	}
	void createNewFly()
	{
		GameObject child =Instantiate (this.gameObject, previousPosition, Quaternion.identity) as GameObject;
			child.name="beeEnemy";
		Destroy(gameObject);
	}
	
	void canBeKilled()
	{
		startedFlying = true;
	}
	
	void attackPlayer()
	{
		// A fly right of centre attacks to the left, otherwise to the right.
		if (myTransform.position.x >0) {
			target = new Vector3 (-16, -20, -5);
		}
		else {
			target = new Vector3 (16, -20, -5);
		}
	}
	
	public Vector3 target;
	private Transform myTransform;
	public bool startedFlying;
	private Vector3 previousPosition;
	public Vector3 speedVector;

	// Update is called once per frame
	void Update ()
	{
		if (staticSpeed.bPause) {
			return;
		}
		// Frames come from global time, so every fly shows the same frame together.
		int index = (int)(Time.time * framesPerSecond);
		// repeat when exhausting all frames
		index = index % (uvAnimationTileX * uvAnimationTileY);
		
		// Size of every tile
		Vector2 size = new Vector2 (1.0f / uvAnimationTileX, 1.0f / uvAnimationTileY);
		
		// split into horizontal and vertical index
		float uIndex = index % uvAnimationTileX;
		// Integer division picks the row; at 10 fps with 24 tiles, t = 3.5 s gives frame 35 % 24 =
		// 11.
		float vIndex = index / uvAnimationTileX;
		
		// build offset
		// v coordinate is the bottom of the image in opengl so we need to invert.
		Vector2 offset = new Vector2 (uIndex * size.x, 1.0f - size.y - vIndex * size.y);
		
		mat.SetTextureOffset ("_MainTex", offset); 
		mat.SetTextureScale("_MainTex",size);
		myTransform.position = Vector3.MoveTowards (myTransform.position, target, 40 * Time.deltaTime);
		// An exact float comparison is used; MoveTowards lands exactly on the target, so it does
		// become equal.
		if (myTransform.position.x == target.x) {
			if(startedFlying)
				Destroy (gameObject);
		}
	}
}
