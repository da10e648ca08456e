using UnityEngine;

public class logo : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		this.guiTexture.pixelInset = new Rect (0, 0, Screen.width, Screen.height);

		// The level loads after two seconds unless a click in Update has already loaded it.
		Invoke ("LoadNextLevel", 2);
	}

	void LoadNextLevel ()
	{
		Application.LoadLevel (levelId);
	}
	
	// Update is called once per frame
	void Update ()
	{
		this.guiTexture.color=new Color(1,1,1,speed);
		// Alpha doubles every frame, so a zero speed keeps the logo invisible.
		speed+=speed;
		
		if(Input.GetKeyDown(KeyCode.Mouse0))
		{
			Application.LoadLevel(levelId);
		}
	}
	public float speed;
	public int levelId=1;
}
