/*
 * Shows a small leaderboard tip: either a login prompt, or the player's own rank row plus the row
 * just ahead of them. Start hides every element and calls StartDisplayTip. If the login or user id
 * is not ready yet, that method shows only the login button and sets bDisplay; Update then checks
 * each frame until the id and name are filled, runs the same ranking work once and clears the
 * flag. Both paths publish the stored best score when it beats the last published one. They then
 * move or add the player's entry in the ScoresList of the FbFun component on "FbMan", which is
 * kept ordered from highest score to lowest.
 */
using UnityEngine;

public class ManaagFBTip : MonoBehaviour {
	
	/// <summary>
	/// Looked up on "FbMan" the first time it is needed, then cached; both Update and
	/// StartDisplayTip read and change its ScoresList.
	/// </summary>
	private FbFun fbScript;
	
	public GameObject LoginBut;
	public GameObject InviteBut;
	public GameObject FriendBut;
	
	public GameObject Item1Obj;
	public GameObject Item2Obj;
	public GameObject PanelObj;
	public GameObject Sep1Obj;
	public GameObject Sep2Obj;
	
	/// <summary>
	/// True while waiting for login data; Update does nothing while it is false.
	/// </summary>
	bool bDisplay;
	void Start () {		
		bDisplay = false;
		
		LoginBut.SetActive(false);
		InviteBut.SetActive(false);
		FriendBut.SetActive(false);
		Item1Obj.SetActive(false);
		Item2Obj.SetActive(false);
		PanelObj.SetActive(false);
		Sep1Obj.SetActive(false);
		Sep2Obj.SetActive(false);
		// Hiding everything first means StartDisplayTip only has to switch on the elements its
		// branch needs.
		StartDisplayTip();
	}
	
	void Update () {
		if(bDisplay)
		{
			if(fbScript == null)
			{
				fbScript = (FbFun)GameObject.Find ("FbMan").GetComponent(typeof(FbFun));	
			}
			
			// Unlike StartDisplayTip, this also waits for a non-empty user name, because a newly
			// inserted entry copies it.
			if(fbScript.bFaceBookLogin && fbScript.FbUserId.Length > 0 && fbScript.FbUserName.Length > 0 )
			{
				// Cleared before the ranking work so that work runs once per wait, not every
				// frame.
				bDisplay = false;
				
				// The local best is stored as an int; "pubscore" holds the last
				// published value, so a score is published only when it beats that one.
				int newbestScore  = PlayerPrefs.GetInt(Application.loadedLevelName +"bestScore",0);
				int oldbestScore = PlayerPrefs.GetInt(Application.loadedLevelName + "pubscore",0);
				// usescore ends as the larger of the two stored values, and that is what the
				// player's row shows.
				int usescore = 0;
				
				if(newbestScore > oldbestScore)
				{
					usescore = newbestScore;
					fbScript.CallFbPublishHightScore(newbestScore);
					PlayerPrefs.SetInt(Application.loadedLevelName + "pubscore",newbestScore);
				}
				else
					usescore = oldbestScore;
					
				int mypos = 0;
				
		        if(fbScript.FbUserId.Length > 0)
		        {
		            int userpos = GetUserByID(fbScript.FbUserId);
		            if(userpos >= 0)
		            {
		                // The entry is taken out before GetUserPos runs, so the player's old score
		                // is not counted when finding the new slot.
		                FbFun.FUserScoresData tmpuser = fbScript.ScoresList[userpos];
		                fbScript.ScoresList.RemoveAt(userpos);
		                tmpuser.userscore = "" + usescore;
		                // Example: remaining scores 50, 30, 10 and usescore 30 give slot 1, ahead
		                // of the equal 30.
		                int inspos = GetUserPos(usescore);
		                fbScript.ScoresList.Insert(inspos,tmpuser);
		                mypos = inspos;
		            }
					else
					{
			            FbFun.FUserScoresData tmpuser = new FbFun.FUserScoresData();
			            tmpuser.userid = fbScript.FbUserId;
			            tmpuser.username = fbScript.FbUserName;
			            tmpuser.userscore = "" + usescore;
			            int inspos = GetUserPos(usescore);
			            fbScript.ScoresList.Insert(inspos,tmpuser);
		                mypos = inspos;
					}
				}
				
	            if(LoginBut.activeSelf)
	                LoginBut.SetActive(false);
	
	            if(!Sep1Obj.activeSelf)
	                Sep1Obj.SetActive(true);
	
	            if(!Sep2Obj.activeSelf)
	                Sep2Obj.SetActive(true);
					
	            if(!FriendBut.activeSelf)
	                FriendBut.SetActive(true);
	
	            if(!Item1Obj.activeSelf)
				{
	                Item1Obj.SetActive(true);
	
	                RandItem tmpitem = (RandItem)Item1Obj.GetComponent(typeof(RandItem));
					// mypos is zero-based, so the shown rank is mypos + 1. Item1 is filled only
					// when it is switched on here, so a row that is already visible keeps its
					// earlier text.
					tmpitem.SetItem(fbScript.FbUserName,"" + (mypos + 1),"" + fbScript.ScoresList[mypos].userscore,fbScript.FbUserId);
				}
	
	            // Example: with mypos 2, Item2 shows the entry at index 1 as rank 2, the player
	            // ranked directly above.
	            if(mypos > 0)
	            {
	                if(!Item2Obj.activeSelf)
					{
	                    Item2Obj.SetActive(true);
						RandItem tmpitem = (RandItem)Item2Obj.GetComponent(typeof(RandItem));
						tmpitem.SetItem(fbScript.ScoresList[mypos-1].username,"" + mypos,fbScript.ScoresList[mypos-1].userscore,fbScript.ScoresList[mypos-1].userid);
					}
	
	                if(InviteBut.activeSelf)
	                    InviteBut.SetActive(false);
	            }
	            else
	            {
	                // mypos 0 means the player leads the list, so the invite button takes the
	                // place of a rival row.
	                if(!InviteBut.activeSelf)
	                    InviteBut.SetActive(true);
	
	                if(Item2Obj.activeSelf)
	                    Item2Obj.SetActive(false);
	            }
			}
		}
	}
	
	/// <summary>
	/// Returns the first index whose score is less than or equal to score, or Count when every
	/// entry is higher. This keeps the list in descending order, and on a tie the new score goes
	/// first. An empty list gives 0. Each userscore must parse as an int, or Int32.Parse throws.
	/// </summary>
	private int GetUserPos(int score)
	{
	    for(int i=0;i<fbScript.ScoresList.Count;i++)
	    {
	        if(score >= System.Int32.Parse(fbScript.ScoresList[i].userscore))
	            return i;
	    }
	
	    return fbScript.ScoresList.Count;
	}
	
	/// <summary>
	/// Linear search by exact id; returns -1 when the id is absent.
	/// </summary>
	private int GetUserByID(string userid)
	{
	    for(int i=0;i<fbScript.ScoresList.Count;i++)
	    {
	        if(userid == fbScript.ScoresList[i].userid)
	            return i;
	    }
	
	    return -1;
	}
	
	/// <summary>
	/// Public so it can be called again to refresh the tip; it makes the panel visible before
	/// choosing a branch.
	/// </summary>
	public void StartDisplayTip()
	{
		if(fbScript == null)
		{
			fbScript = (FbFun)GameObject.Find ("FbMan").GetComponent(typeof(FbFun));	
		}
		
		if(!PanelObj.activeSelf)
			PanelObj.SetActive(true);
		
		// Without login, or before the user id has come, only the login button shows, and bDisplay
		// makes Update finish the job once the id and name are there.
		if(!fbScript.bFaceBookLogin || fbScript.FbUserId.Length == 0)
		{
			bDisplay = true;
			
			if(!LoginBut.activeSelf)
            	LoginBut.SetActive(true);

            if(InviteBut.activeSelf)
                InviteBut.SetActive(false);

            if(FriendBut.activeSelf)
                FriendBut.SetActive(false);

            if(Item1Obj.activeSelf)
                Item1Obj.SetActive(false);

            if(Item2Obj.activeSelf)
                Item2Obj.SetActive(false);
			
			if(Sep1Obj.activeSelf)
				Sep1Obj.SetActive(false);
			
			if(Sep2Obj.activeSelf)
				Sep2Obj.SetActive(false);
		}
		else
		{
			// Login data is already present, so the ranking runs right away and Update stays idle.
			bDisplay = false;
			
			// Same publish-and-rank steps as the waiting branch in Update.
			int newbestScore  = PlayerPrefs.GetInt(Application.loadedLevelName +"bestScore",0);
			int oldbestScore = PlayerPrefs.GetInt(Application.loadedLevelName + "pubscore",0);
			int usescore = 0;
			
			if(newbestScore > oldbestScore)
			{
				usescore = newbestScore;
				fbScript.CallFbPublishHightScore(newbestScore);
				PlayerPrefs.SetInt(Application.loadedLevelName + "pubscore",newbestScore);
			}
			else
				usescore = oldbestScore;
				
			int mypos = 0;
			
	        if(fbScript.FbUserId.Length > 0)
	        {
	            int userpos = GetUserByID(fbScript.FbUserId);
	            if(userpos >= 0)
	            {
	                FbFun.FUserScoresData tmpuser = fbScript.ScoresList[userpos];
	                fbScript.ScoresList.RemoveAt(userpos);
	                tmpuser.userscore = "" + usescore;
	                int inspos = GetUserPos(usescore);
	                fbScript.ScoresList.Insert(inspos,tmpuser);
	                mypos = inspos;
	            }
				else
				{
		            FbFun.FUserScoresData tmpuser = new FbFun.FUserScoresData();
		            tmpuser.userid = fbScript.FbUserId;
		            tmpuser.username = fbScript.FbUserName;
		            tmpuser.userscore = "" + usescore;
		            int inspos = GetUserPos(usescore);
		            fbScript.ScoresList.Insert(inspos,tmpuser);
	                mypos = inspos;
				}
			}
			
            if(LoginBut.activeSelf)
                LoginBut.SetActive(false);

            if(!Sep1Obj.activeSelf)
                Sep1Obj.SetActive(true);

            if(!Sep2Obj.activeSelf)
                Sep2Obj.SetActive(true);
				
            if(!FriendBut.activeSelf)
                FriendBut.SetActive(true);

            if(!Item1Obj.activeSelf)
			{
                Item1Obj.SetActive(true);

                RandItem tmpitem = (RandItem)Item1Obj.GetComponent(typeof(RandItem));
				tmpitem.SetItem(fbScript.FbUserName,"" + (mypos + 1),"" + fbScript.ScoresList[mypos].userscore,fbScript.FbUserId);
			}

            // Same row choice as in Update: a rival row when someone is ahead, otherwise the
            // invite button.
            if(mypos > 0)
            {
                if(!Item2Obj.activeSelf)
				{
                    Item2Obj.SetActive(true);
					RandItem tmpitem = (RandItem)Item2Obj.GetComponent(typeof(RandItem));
					tmpitem.SetItem(fbScript.ScoresList[mypos-1].username,"" + mypos,fbScript.ScoresList[mypos-1].userscore,fbScript.ScoresList[mypos-1].userid);
				}

                if(InviteBut.activeSelf)
                    InviteBut.SetActive(false);
            }
            else
            {
                if(!InviteBut.activeSelf)
                    InviteBut.SetActive(true);

                if(Item2Obj.activeSelf)
                    Item2Obj.SetActive(false);
            }
		}
	}
}
