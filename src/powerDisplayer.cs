using UnityEngine;

/// <summary>
/// Swaps the texture on the cached material by power id; the renderers are assigned in the scene,
/// not set here.
/// </summary>
public class powerDisplayer : MonoBehaviour
{
	//textures for each power id
	public Texture bird;
	public Texture shuriken; 
	public Texture squirrel;
	public static int powerCount; 
	//main mat this obj uses
	public Material powerDisplayerMaterial;
	//cache this mat
	public Material thisMat;
	//the 3 child renderers which shall that this render is acitvated or not
	public Renderer firstRenderer;
	public Renderer secondRenderer;
	public Renderer thirdRenderer;
	//a function to change the texture based on input id
	public void setTextureBasedOnID(int id)
	{
		//switch to change texture based on input
		switch (id){
		case 0:
			thisMat.mainTexture =  bird;
			break;
		case 1:
			thisMat.mainTexture =  shuriken;
			break;
		case 2:
			thisMat.mainTexture =  squirrel;
			break;
		case 3:
			break;
		} 
	}
	void Start () {
	}
	

	void UpdateKill () {

	}
}
