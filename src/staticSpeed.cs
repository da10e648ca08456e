using UnityEngine;

public class staticSpeed : MonoBehaviour {

	//global speed for forward scrolling
	public static Vector3 scrollingSpeed = new Vector3(0,-30, 0); 
	//audio
	public static bool bSound =true ;
	/// <summary>
	/// Shared pause flag checked by the moving objects; cleared again when this starts.
	/// </summary>
	public static bool bPause =false ;
	public static int rateno;
	public	static int brate;
	public static bool bdisplayrate=false;
	
	// Use this for initialization
	void Start () {
		bPause = false;
		// Loads stored rating values, with 0 and -1 when nothing is saved.
		brate = PlayerPrefs.GetInt ("aventbrate", 0);
		rateno = PlayerPrefs.GetInt ("aventrateno", -1);
	}


	public bool isPause(){
		return bPause;
	}


	// Update is called once per frame
	void Update () {

		//speed mutiplier
		if ((scrollingSpeed.y > -40) && (player.health > 0))
			scrollingSpeed -= new Vector3(0.0f, Time.deltaTime*0.02f, 0.0f); 
		
	}
}
