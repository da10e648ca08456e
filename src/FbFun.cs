/*
 * Bridges the game to Facebook through Java methods called by name on the current Android
 * activity. Replies come back through the one-string methods such as OnLogin, OnGetScores and
 * OnPublishResult, which nothing in this class calls itself. OnGetScores queues user ids in
 * UserList. Update then downloads each user's picture one at a time into persistentDataPath as
 * "<userid>.jpg". The flags bStartDown and bComplete and the index downpos drive that queue. The
 * object survives scene loads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
public class FbFun : MonoBehaviour {
	
	 /// <summary>
	 /// One leaderboard row, filled by OnGetScores. All three fields are kept as text.
	 /// </summary>
	 public class FUserScoresData {
	 	public string username;
	 	public string userid;
	 	public string userscore;
	 }


	 public string FbAccessTokenStr;
	 public string FbUserId;
	 public string FbUserName;
	
	 /// <summary>
	 /// OnGetScores moves State from 1 to 2. OnLogin reads bLoginState: 0 or 3 fetch the user data
	 /// and scores, 3 also sends a request, and 1 fetches only the user data. Both 3 and 1 are
	 /// reset to 0.
	 /// </summary>
	 public int State=0;
	 public int bLoginState=0;

	 public bool bFaceBookLogin=true;
	 public string getstring="No Data";
	 public List <FUserScoresData>ScoresList=new List<FUserScoresData>();
	 /// <summary>
	 /// AddUser appends ids without checking for duplicates. A repeated id costs no second
	 /// download, because isExist finds its file.
	 /// </summary>
	 List <string>UserList=new List<string>();
	 public bool bUseFb=false;
	 public bool bInit=false;
	 
	 bool bStartDown=false;
	 bool bComplete=false;
	 int downpos;
	 void Awake(){
	 // Attaches this thread to the Java VM so the JNI calls below can run.
	 AndroidJNI.AttachCurrentThread();
	 }
	 
	 public void SendAndroidCall(string funname,string arg){
	     AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
	     AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
	     jo.Call(funname,arg);
	 }

	  public void CallFbLogin(){
	  	AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
	  	AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
	  	jo.Call("StartFacebookLogin");
	  }
	  public void GetString(){
	  	AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
	  	AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
	  	jo.Call("getstr");
	  }
	  
	  public void CallFbIsOpen() {
	  	AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
	  	AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
	  	jo.Call("FbisOpen");
	  }
	  
	  public void CallFbUserData(){
	  	AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
	  	AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
	  	jo.Call("FbUserData");
	  }

	  /// <summary>
	  /// Passes the score as an int argument to the Java method.
	  /// </summary>
	  public void CallFbFeedApp(int Score) {
	  	AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
	  	AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
	  	jo.Call("FbFeedApp",Score);
	  }
	  
	  public void CallFbSendRequest() {
		  	AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		  	AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		  	jo.Call("FbSendRequest");
	  }
	  
	  public void CallFbPublishHightScore(int scores) {
	  	AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
	  	AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
	  	jo.Call("FbPublishHightScore",scores);
	  }
	  
	  /// <summary>
	  /// The local id and name are cleared before the Java logout is called.
	  /// </summary>
	  public void CallFbLogOut() {
	  	FbUserId=string.Empty;
	  	FbUserName=string.Empty;
	  	AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
	  	AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
	  	jo.Call("FbLogOut");
	  }
	  
	  public void CallFbScores(){
	  	AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
	  	AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
	  	jo.Call("FbScores");
	  }
	  
	  public void CallLocalAndLan() {
	  	AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
	  	AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
	  	jo.Call("GetLocalLan");
	  }

	  void Start () {
		bFaceBookLogin=false;
		DontDestroyOnLoad (this);
		// Its reply arrives in OnUserLocalLan, which decides whether Facebook is used and sets
		// bInit.
		CallLocalAndLan();
	  }
	  
	 void Update() {
		// bComplete is false only while a network fetch is in flight, so only one download runs at
		// a time. A cached id finishes before its first yield, so the queue moves one entry per
		// frame.
		if(bStartDown && bComplete){
				if(downpos<UserList.Count){
					StartCoroutine(StartGetPic(UserList[downpos]));
				}else{
					bStartDown=false;
					downpos=0;
				}
		}
	 }
	  
	  void RetGetString(string GetMes){
	  	getstring+=GetMes;
	  }
	  
	  void OnUserLocalLan(string getstr) {
		// Any reply containing "true" turns Facebook off. Otherwise the session check is started.
		// Either way StartGame on "Main Camera" is told which buttons to show.
		if(getstr.IndexOf("true")>=0){
			bUseFb=false;
		}else{
			bUseFb=true;
			CallFbIsOpen();
		}
		StartGame sg=(StartGame)GameObject.Find("Main Camera").GetComponent(typeof(StartGame));
		sg.DisplayButton(bUseFb);
		bInit=true;
	  }
	  void OnPictureReponse(string ReponseStr) {
	  	getstring=getstring+"  Respone="+ReponseStr;
	  }
	  
	  bool bRepublish=false;
	  void OnPublishResult(string res){
	  	// Retries one failed publish with the saved score. A success or a second failure resets
	  	// the flag.
	  	if(res=="false" && !bRepublish) {
	  		// On a failed publish, resend once the score saved under level name + "pubscore",
	  		// which defaults to 0.
	  		bRepublish=true;
	  		int oldscore=PlayerPrefs.GetInt(Application.loadedLevelName+"pubscore",0);
	  		CallFbPublishHightScore(oldscore);
	  		
	  	}
	  	else bRepublish=false;
	  }

	  void OnGetScores(string ReponseStr){
	 	ScoresList.Clear();
	  	// The reply holds triplets of score, name and id, so "120,a,11,90,b,22" gives two rows. A
	  	// row is added only when its id arrives, so an incomplete last triplet is dropped.
	  	string[] res=ReponseStr.Split(',');
	  	FUserScoresData fus=null;
	  	for(int i=0;i<res.Length;i++) {
	  		int i3=i%3;
	  		switch(i3) {
	  			case 0: fus=new FUserScoresData();
	  					fus.userscore=res[i];
	  					break;
	  			case 1: fus.username=res[i];
	  					break;
	  			case 2: fus.userid=res[i];
	  					ScoresList.Add(fus);
	  					break;
	  		}
	  	}
	  	
	  	for(int i=0;i<ScoresList.Count;i++) {
	  		AddUser(ScoresList[i].userid);
	  	}
	  	if(ScoresList.Count>0){
	  		 StartDown();	
	  	}
	  	if(State==1)  State=2;
	  }
	  
	  void OnFbUserId(string userid) {
	  	FbUserId=userid;
		StartCoroutine(StartGetMyPic(FbUserId));
	  }
	  void OnFbUserName(string username) {
	  	FbUserName=username;
	  }
	  
	  void OnFbAcessToken(string strAccessToken) {
	  	bFaceBookLogin=true;
	  	FbAccessTokenStr=strAccessToken;
	  }
	  
	  void OnSureOpenSession(string bOpen) {
	  	if(bOpen=="true"){bFaceBookLogin=true;}
	  	else{bFaceBookLogin=false;
	  		FbUserId=string.Empty;
	  		FbUserName=string.Empty;
	  	}
	  }
	  
	  void OnLogin(string bOpen) {
	  	if(bOpen=="true"){ 
	  			bFaceBookLogin=true;
	  			if(bLoginState==0 || bLoginState==3) {
	  				CallFbUserData();
	  				CallFbScores();
	  				if(bLoginState==3){
	  					CallFbSendRequest();
	  					bLoginState=0;
	  				}
	  			}else if(bLoginState==1){
	  				bLoginState=0;
	  				CallFbUserData();
	  			}
	  	}
	  	else{bFaceBookLogin=false;
	  		FbUserId=string.Empty;
	  		FbUserName=string.Empty;
	  	}
	  }
	  
	  public void AddUser(string userid) {
	  	 UserList.Add(userid);
	  }
	  
	  public void StartDown() {
	  	// A download still running finishes first and sets bComplete itself.
	  	if(!bStartDown) bComplete=true;
	  	bStartDown=true;
	  	// Restarts the queue at the first id. Files that already exist are skipped quickly.
	  	downpos=0;
	  }
	  /// <summary>
	  /// Every outcome (cached, error or saved) increments downpos and sets bComplete, so the queue
	  /// keeps moving.
	  /// </summary>
	  IEnumerator StartGetPic(string userid){
	  	if(isExist(userid+".jpg")) {
			downpos++;
			bComplete=true;
			yield break;
		}

	  	bComplete=false;
	 	WWW www = null;
		www = new WWW("https://graph.facebook.com/"+userid+"/picture?type=normal&width=50&height=50" );
		yield return www;
		if ( www.error != null ) {
				downpos++;
				bComplete=true;
				yield break;
		} 
		if ( www.isDone ) {
				CreateFile(userid+".jpg",www.bytes);  	
		}
		downpos++;
		bComplete=true;
	  }
	  
	  /// <summary>
	  /// Fetches the player's own picture outside the queue, leaving downpos and bComplete
	  /// untouched.
	  /// </summary>
	  IEnumerator StartGetMyPic(string userid)
	  {
	  	if(isExist(userid+".jpg")) {
			yield break;
		}
	 
		WWW www = null;
		
		www = new WWW("https://graph.facebook.com/"+userid+"/picture?type=normal&width=50&height=50" );
		yield return www;
		if ( www.error != null ) {
				yield break;
		} 
		if ( www.isDone ) {
				CreateFile(userid+".jpg",www.bytes);  	
		}
	  }
	  
	  bool isExist(string name) {
	  	FileInfo info=new FileInfo(Application.persistentDataPath+"//"+name);
		if(!info.Exists){
			return false;
		}
		return true;
	  }
	  /// <summary>
	  /// An existing file is deleted and recreated, so the new bytes fully replace it.
	  /// </summary>
	  void CreateFile(string name,byte[] content){
	  	FileStream fs;
	  	FileInfo info=new FileInfo(Application.persistentDataPath+"//"+name);
		if(!info.Exists){
			fs=info.Create();
		}else{
			info.Delete();
			fs=info.Create();
		}
		fs.Write(content,0,content.Length);
		fs.Close();
		fs.Dispose();
	  }
	  
	  /// <summary>
	  /// Returns null when the file is absent.
	  /// </summary>
	  byte[] ReadFile(string name) {
	  	 FileInfo info=new FileInfo(Application.persistentDataPath+"//"+name);
		 if(!info.Exists){
			return null;
		 }
	  	 return File.ReadAllBytes(Application.persistentDataPath+"//"+name);
	  }
}
