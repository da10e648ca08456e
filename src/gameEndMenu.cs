using UnityEngine;

public class gameEndMenu : MonoBehaviour {
	
	private int bestScore;
	//text object to display the best score
	public TextMesh bestScoreTxtMesh;	
	//text object to display the best score of current game		
	public TextMesh currentScoreTxtMesh;	
	//text object to display the gold count of current game		
	public TextMesh GoldTxtMesh;	
	//text object to display the total score of current game		
	public TextMesh TotalNum;	
	//input control helper
	public RaycastHit hit;
	// Use this for initialization
	void Start ()
	{
		//cache score
		int curScore = Mathf.FloorToInt(scoreDisplayer.score);
		
		// Expects an object named StoreMan with a ManageStore component in the scene.
		ManageStore s = (ManageStore)(GameObject.Find ("StoreMan").GetComponent(typeof(ManageStore)));
		//getbestscore
		bestScore = PlayerPrefs.GetInt(Application.loadedLevelName + "bestScore");
		//get total score
		int totalScore =curScore + s.GetGoldCount()*10;
		
		//if scores greater replace it
		if(bestScore < totalScore)
		{
			
			// Only a higher total overwrites the stored best.
			PlayerPrefs.SetInt(Application.loadedLevelName + "bestScore" , totalScore);
			bestScore = totalScore;
		}
		//set values
		bestScoreTxtMesh.text = "" + bestScore;
		currentScoreTxtMesh.text = "" + curScore;
		//get current gold
		GoldTxtMesh.text = "" + s.GetGoldCount();
		//set totalscore text
		TotalNum.text = "" + totalScore;
		
		//Coins increment
		s.GameOVer();
		
	}
	void Update()
	{
		if (Input.GetKeyDown (KeyCode.Mouse0))
		{
			control (Input.mousePosition);
		}
	}

	void control(Vector3 fingerPos)
	{
		//button control functions
		Ray ray = Camera.main.ScreenPointToRay (fingerPos);
		
		
		// Ray reaches 500 units; any collider whose name contains "leader" opens the high scores.
		if (Physics.Raycast (ray, out hit, 500)) 
		{
			string curName = hit.collider.name;
			
			//case for high scores
			if(curName.Contains("leader"))
			{
				
				//pass values to play otga
				PlayerPrefs.SetFloat("score" , Mathf.RoundToInt(scoreDisplayer.score));
				PlayerPrefs.SetFloat("bestScore" , Mathf.RoundToInt(bestScore));
				Application.LoadLevel("highScores");
			}
		}
	}
}
