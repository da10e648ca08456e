using UnityEngine;

public class scoreDisplayer : MonoBehaviour {

	//text mesh font object
	public TextMesh myText;

	//for the backgrund of the score text
	public GameObject backObj;
	
	//the score
	public static float score;

	//a incrementing multiplier
	public float incrementSpeed;

	// Use this for initialization
	void Start () 
	{
		// Score is static, so it is reset here each time the scene starts.
		score = 0;
		//cache text mesh
		myText = GetComponent<TextMesh>();

		InvokeRepeating ("Updates", 0.0f, 0.05f);
	}

	void Updates() 
	{

		if (staticSpeed.bPause == true)
			return;
		// Below zero health neither score nor text changes.
		if(player.health < 0)
			return;

		// Gain scales with health, so at zero health the score stops growing but the text is still
		// written.
		// Runs every 0.05 s, so that is the time each call adds for.
		score += incrementSpeed * 0.05f * player.health;
		myText.text = "" +	Mathf.Round(score);

		// Zero health hides the score and its background; nonzero health shows them again.
		if(player.health == 0)
		{
			if(renderer.enabled == true)
			{
				renderer.enabled = false;
				backObj.SetActive(false);
			}
		}
		else
		{
			if(renderer.enabled == false)
			{
				backObj.SetActive(true);
				renderer.enabled = true;
			}
		}
	}


	
	void OnBecameInvisible ()
	{
	}

}
