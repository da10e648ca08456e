using UnityEngine;


public class powerIndicatorItem : MonoBehaviour {
	
	//target to go to 
	public Vector3 target;
	//cache transform
	Transform thisTransform;
	public float speed;
	public  float count;
	//adjust the backgournd scale
	public Transform backGround;
	//the renders
	public MeshRenderer backGroundRender;
	public MeshRenderer backGroundRender2;
	//dummy render
	public Renderer thisRender;
	//movement velocity
	private Vector2 offset;
	//target position cache
	public Vector3 targetPosition;
	//smooth dampen time
	public float smoothTime = 0.3F;
	//the material loaded from player shield created
	public Material mat;
	//The number of cell columns in the texture
	public int colCount = 4;
	
	//The number of cell rows in the texture
	public int rowCount = 2;
	
	//Row Number of cell to render (starting from 0)
	public int rowNumber ; // starting
	
	//Collumn Number of of cell to render (starting from 0)
	public int colNumber ;  //index we are on 
	
	//Total Cells count
	public int totalCells =4;
	
	//Number of cells to be played per second
	public int fps = 1;
	
	void Start () {
		
		//cache transform
		thisTransform = transform;
		//cache renderer
		thisRender =renderer;
		
		// Runs every 0.01 seconds rather than each frame, so the sprite and background scale
		// update on a fixed timer.
		InvokeRepeating ("Updates", 0, 0.01F);
		
	}
	//function to get the shield to rotale in the sprite
	void SetSpriteAnimation(int colCount ,int rowCount ,int rowNumber ,int colNumber ,int totalCells ,int fps){
		if (mat == null) {
			return;
		}
		// Calculate index
		int index = (int)(Time.time * fps);
		// Repeat when exhausting all cells
		index = index % totalCells;
		
		// Size of every cell
		float sizeX = 1.0f / colCount;
		float sizeY = 1.0f / rowCount;
		Vector2 size = new Vector2(sizeX,sizeY);
		// With 4 columns, index 1 gives column 1, row 0; indexes 4 to 7 would fall in row 1.
		int indexX = index % colCount;
		int indexY = index  /colCount;
		// split into horizontal and vertical index
		
		// build offset
		// v coordinate is the bottom of the image in opengl so we need to invert.
		float offsetX = (indexX+colNumber) * size.x;
		// Rows count from the top, but texture v runs upward, so row 0 of 2 gets offset 0.5 and
		// row 1 gets 0.
		float offsetY = (1.0f - size.y) - (indexY+rowNumber) * size.y;
		Vector2 offset = new Vector2(offsetX,offsetY);
		mat.SetTextureOffset("_MainTex",offset);
		mat.SetTextureScale("_MainTex",size);
	}
	//update
	void Updates  () {
		SetSpriteAnimation(colCount,rowCount,rowNumber,colNumber , totalCells,  fps);	

		// The backgrounds follow this renderer's visibility, so hiding it hides both.
		if (thisRender.enabled) {
			backGroundRender.enabled=true;
			backGroundRender2.enabled=true;
			count+=speed*Time.deltaTime;
			float sinVal = Mathf.Sin(count);
			// Scale pulses between 2*target minus 1 and plus 1 on each axis, eased toward at 10
			// units per second.
			Vector3 myScale = target*2.0f +  new Vector3(sinVal,sinVal,sinVal);
			Vector3 newPos = Vector3.MoveTowards(backGround.localScale,myScale, (Time.deltaTime*10.0f));
			backGround.localScale = newPos;
		}
		else
		{
			backGroundRender.enabled=false;
			backGroundRender2.enabled=false;
		}
	}
}
