/*
 * Builds and scrolls the full leaderboard. Start records where the "itemMange" container begins,
 * marks the FbFun state as waiting and asks for scores. Update stays idle until that state reaches
 * 2, then calls StartDisplay once and sets the state back to 0. StartDisplay merges the player's
 * last published score into ScoresList the same way the tip panel does, spawns one row per entry
 * under the container and copies the player's row into MyObj. After that, a mouse drag that starts
 * on this object moves the container up and down between its start height and LastPos.
 */
using UnityEngine;

public class ManageItem : MonoBehaviour {

	public GameObject ItemObj;
	public Transform FirstPos;
	
	public GameObject MyObj;
	
	/// <summary>
	/// Lowest allowed container height; dragging down stops here.
	/// </summary>
	private Vector3 StartPosMy;
	
	private int MoveState;
	private float MoveAdd;
	
	RaycastHit hitt = new RaycastHit();
	
	private Vector3 StartPos;
	/// <summary>
	/// Highest allowed container height, set in StartDisplay from the row count.
	/// </summary>
	private Vector3 LastPos;
	
	GameObject LastItemObj;
	
	private bool bClick;
	
	float ClickDis =10.0f;
	
	private GameObject ManageObj;
	
	FbFun userdata;
	
	private bool bStart;
	
	void Start () {
		ManageObj = GameObject.Find("itemMange");
		userdata = (FbFun)GameObject.Find("FbMan").GetComponent(typeof(FbFun));
		StartPosMy = new Vector3(ManageObj.transform.position.x,ManageObj.transform.position.y,ManageObj.transform.position.z);
		// Asks for the scores; OnGetScores moves State from 1 to 2 and Update builds the list.
		userdata.State = 1;
		userdata.CallFbScores();
	}
	
	private int GetUserPos(int score)
	{
	    for(int i=0;i<userdata.ScoresList.Count;i++)
	    {
	        if(score >= System.Int32.Parse(userdata.ScoresList[i].userscore))
	            return i;
	    }
	
	    return userdata.ScoresList.Count;
	}
	
	private int GetUserByID(string userid)
	{
	    for(int i=0;i<userdata.ScoresList.Count;i++)
	    {
	        if(userid == userdata.ScoresList[i].userid)
	            return i;
	    }
	
	    return -1;
	}
	
	public void StartDisplay()
	{
		// Uses the last published value, not the local best, so an unpublished best does not
		// appear here.
		int usescore = PlayerPrefs.GetInt(Application.loadedLevelName + "pubscore",0);
		if(userdata.FbUserId.Length > 0)
        {
            int userpos = GetUserByID(userdata.FbUserId);
            if(userpos >= 0)
            {
                FbFun.FUserScoresData tmpuser = userdata.ScoresList[userpos];
                userdata.ScoresList.RemoveAt(userpos);
                tmpuser.userscore = "" + usescore;
                int inspos = GetUserPos(usescore);
                userdata.ScoresList.Insert(inspos,tmpuser);
            }
			else
			{
	            FbFun.FUserScoresData tmpuser = new FbFun.FUserScoresData();
	            tmpuser.userid = userdata.FbUserId;
	            tmpuser.username = userdata.FbUserName;
	            tmpuser.userscore = "" + usescore;
	            int inspos = GetUserPos(usescore);
	            userdata.ScoresList.Insert(inspos,tmpuser);
			}
		}
		
		if(userdata.ScoresList.Count > 5)
		{
			// Five rows fit without scrolling, and each extra row adds 4.3 units of travel.
			// Example: 8 rows let the container rise 3 × 4.3 = 12.9 units.
			LastPos = new Vector3(ManageObj.transform.position.x,ManageObj.transform.position.y+4.3f*(userdata.ScoresList.Count - 5),ManageObj.transform.position.z);
		}else
		{
			LastPos = new Vector3(ManageObj.transform.position.x,ManageObj.transform.position.y,ManageObj.transform.position.z);
		}
		
		for(int i=0;i<userdata.ScoresList.Count;i++)
		{
			// Row i sits 4.3 units below row i-1, the same step LastPos uses. Parenting each row
			// to the container makes it scroll with the container.
			GameObject obj = Instantiate(ItemObj,new Vector3(FirstPos.position.x,FirstPos.position.y - 4.3f*i,FirstPos.position.z),Quaternion.identity) as GameObject;
			obj.transform.parent = ManageObj.transform;
			RandItem tmpitem = (RandItem)obj.GetComponent(typeof(RandItem));
			tmpitem.SetItem(userdata.ScoresList[i].username,"" + (i+1),userdata.ScoresList[i].userscore,userdata.ScoresList[i].userid);
			
			// When the player's id matches, the same data also fills the fixed MyObj row.
			if(userdata.ScoresList[i].userid == userdata.FbUserId)
			{
				RandItem mytmpitem = (RandItem)MyObj.GetComponent(typeof(RandItem));
				mytmpitem.SetItem(userdata.ScoresList[i].username,"" + (i+1),userdata.ScoresList[i].userscore,userdata.ScoresList[i].userid);
			}
		}
		
		bStart = true;
	}

	void Update () {
		
		if(!bStart)
		{
			if(userdata.State == 2)
			{
				StartDisplay();
				userdata.State = 0;
			}
			return;	
		}
		
		if (Input.GetMouseButtonDown( 0 )) 
		{	
			Camera cam = (Camera)GameObject.Find("Main Camera").GetComponent(typeof(Camera));
			if (cam != null)
			{
				Ray ray = cam.ScreenPointToRay(Input.mousePosition);

				// Only colliders on layer 9 are hit.
				Physics.Raycast(ray, out hitt,Mathf.Infinity, 1<<9);
				
 				// A drag starts only when the ray hits this object's own collider.
 				if (null != hitt.transform && hitt.transform.gameObject == this.gameObject)
				{
					MoveState =0;
					MoveAdd =0.0f;
					bClick = true;
					Debug.Log ("Click=" + bClick);
					
					Vector3 mousePos = cam.ScreenToWorldPoint(Input.mousePosition);
					StartPos = new Vector3(mousePos.x,mousePos.y,mousePos.z);
					
					Debug.Log ("Start Move");
				}
			}
		}else if (Input.GetMouseButtonUp (0)) {
			
			if(bClick)
			{
				
				bClick = false;
				Debug.Log ("Click=" + bClick);
			}
			
		}
		
		if(bClick)
		{
			Camera cam = (Camera)GameObject.Find("Main Camera").GetComponent(typeof(Camera));
			Vector3 mousePos = cam.ScreenToWorldPoint(Input.mousePosition);
	
			MoveAdd += (mousePos.y - StartPos.y);
			
			// StartPos is reset to the current point each frame, so each frame moves the container
			// by the change since the previous frame.
			Vector3 transpos = new Vector3(0,mousePos.y - StartPos.y);
			StartPos.Set(mousePos.x,mousePos.y,mousePos.z);
			
			// Bounds are tested before moving, so one frame's delta can carry the container
			// slightly past StartPosMy.y or LastPos.y. After that, the next frame in that
			// direction is refused.
			if(transpos.y < 0)
			{
				if(ManageObj.transform.position.y <= StartPosMy.y)
				{
					Debug.Log ("Can't Move,Lastpos=" + transform.position  + " Startposy=" + LastPos.y);
					return;
				}
			}else
			{
				if(ManageObj.transform.position.y >= LastPos.y)
				{
					Debug.Log ("Can't Move,Lastpos=" + transform.position  + " Startposy=" + LastPos.y);
					return;
				}
			}
			
			ManageObj.transform.Translate(transpos);
		}
	}
}
