/*
 * Forwards game requests to Java methods on the current Android activity. Each public method looks
 * up UnityPlayer.currentActivity anew through AndroidJavaClass. It then calls a Java method by
 * name with at most one argument and reads no result back. The activity must define each called
 * name with a matching parameter list, such as an int for StartAd and submitscore or a String for
 * SendAndroidCall. Awake attaches the thread to the Java VM, and OnDestroy sends EndAd.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;

public class gamead : MonoBehaviour {

	IntPtr obj_Activity;
	IntPtr cls_OurAppNameActivityClass;
	
	public int posad = 1;
	void Awake()
	{
		// Attaches the calling thread to the Java VM so JNI calls can be made from it.
		AndroidJNI.AttachCurrentThread();
	}
	
	/// <summary>
	/// Uses raw JNI rather than AndroidJavaObject: it reads the static field currentActivity, whose
	/// type signature is android.app.Activity, and looks up the activity class by name.
	/// </summary>
	void InitAndroidCall()
	{
		IntPtr cls_UnityPlayer = AndroidJNI.FindClass("com/unity3d/player/UnityPlayer");   
		IntPtr fid_Activity = AndroidJNI.GetStaticFieldID (cls_UnityPlayer, "currentActivity", "Landroid/app/Activity;");       
		obj_Activity = AndroidJNI.GetStaticObjectField(cls_UnityPlayer, fid_Activity); 

		cls_OurAppNameActivityClass = AndroidJNI.FindClass ("com/alrelin/ludoand/FlowTapActivity");
	}

    /// <summary>
    /// pos is sent as a Java int, so StartAd must take an int parameter.
    /// </summary>
    public void CallAdDisplay(int pos)
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		
		jo.Call("StartAd", pos);
	}
	
	public void CallAdClose()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		
		jo.Call("EndAd");
	}
	
	public void CallRate()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		
		jo.Call("StartRateDlg");
	}
	
	public void CallMoreActivity()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		
		jo.Call("gaShowMoreGame");
	}
	
	public void CallAdSplash()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

		jo.Call("adsplashActivty");
	}
	
	public void CallGameAd()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

		jo.Call("StartGameAd");
	}
	
	public void CallShareApp()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

		jo.Call("ShareApp");
	}
	
	public void DisplayLeader()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		
		jo.Call("ShowLeader");
	}
	
	public void SubmitScore(int score)
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

		jo.Call("submitscore", score);
	}
	
	/// <summary>
	/// The method name is chosen at run time; the Java method must accept a single String.
	/// </summary>
	public void SendAndroidCall (string funname, string arg)
	{	
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		
		jo.Call(funname, arg);
	}
	
	//----------------------------------Facebook---------------------------
	
	public void CallFbLogin()
	{
	    AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

		jo.Call("StartFacebookLogin");
	}
	
	public void GetString()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

		// Call without a type argument returns nothing, so any value that getstr returns is
		// dropped.
		jo.Call("getstr");
	}
	
	public void CallFbIsOpen()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

		jo.Call("FbisOpen");
	}
	public void CallFbUserData()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

		jo.Call("FbUserData");
	}
	public void CallFbFeedApp()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

		jo.Call("FbFeedApp");
	}
	public void CallFbSendRequest()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

		jo.Call("FbSendRequest");
	}
	public void CallFbPublishHightScore(int scores)
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

		// scores is sent as a Java int.
		jo.Call("FbPublishHightScore", scores);
	}
	public void CallFbLogOut()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

		jo.Call("FbLogOut");
	}
	public void CallFbScores()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

		jo.Call("FbScores");
	}
	//---------------------------------------------------------------------------
	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// EndAd is sent whenever this component is destroyed, for example when its scene is unloaded.
	/// </summary>
	void OnDestroy()
	{
		CallAdClose();
	}
}
