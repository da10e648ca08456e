using UnityEngine;
using System;

public class MMScript : MonoBehaviour {
	
	public int bInitState = 0;
	int buytype = 0;
	string buyid = string.Empty;
	public delegate void OnInitFinish(bool bSuccess);
	public static event OnInitFinish On_JifeiInit;

	public delegate void OnBuyFinish(bool bSuccess, int type);
	public static event OnBuyFinish On_BuyFinish;

	public delegate void OnybMusicOn();
	public static event OnybMusicOn On_MusicEvent;



	void Awake() {
		AndroidJNI.AttachCurrentThread();
	}

	
	// Use this for initialization
	void Start () {
		DontDestroyOnLoad( this.gameObject );
#if UNITY_ANDROID
		bInitState = 1;
		Invoke("onInitFinishDelay",0f);
		CallMusicOn();
#endif
	}

	public void CallMusicOn()
	{
#if UNITY_ANDROID
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		bool bSoundOn = jo.Call<bool>("isMusicOn");
		onMusicOn(bSoundOn ?"true" : "false");
#endif
	}
	public void CallMoreGame() {
#if UNITY_ANDROID
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		jo.Call("viewMoreGames");
#endif
	}


	public void CallAdSplash() {
#if UNITY_ANDROID
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		jo.Call("exit");
#endif
	}

	public void CallOrderBigGift () {
#if UNITY_ANDROID
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		jo.Call("doBilling","001");
#endif
	}
	public void CallOrderBigGift2 () {
#if UNITY_ANDROID
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		jo.Call("doBilling","006");
#endif
	}
	public void CallOrderBigGift3 () {
#if UNITY_ANDROID
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		jo.Call("doBilling","007");
#endif
	}
	public void CallOrderBigGift4 () {
#if UNITY_ANDROID
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		jo.Call("doBilling","008");
#endif
	}
	public void CallOrderBigGift5 () {
#if UNITY_ANDROID
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		jo.Call("doBilling","009");
#endif
	}
	public void CallOrderBigGift6 () {
#if UNITY_ANDROID
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		jo.Call("doBilling","010");
#endif
	}
	public void CallOrderShild () {
#if UNITY_ANDROID
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		jo.Call("doBilling","002");
#endif
	}
	public void CallOrderThunder () {
#if UNITY_ANDROID
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		jo.Call("doBilling","003");
#endif
	}
	public void CallOrderOneLife () {
#if UNITY_ANDROID
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		jo.Call("doBilling","004");
#endif
	}
	public void CallOrderLargeLife () {
#if UNITY_ANDROID
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		jo.Call("doBilling","005");
#endif
	}

	public void InitMM () {
#if UNITY_ANDROID
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		jo.Call("InitJiFei");
#endif
	}

	public void onMusicOn(string bstr)
	{
#if UNITY_ANDROID
		if( bstr == "true" )
		{
			staticSpeed.bSound = true;
		}
		else
		{
			staticSpeed.bSound = false;
		}
		if( On_MusicEvent != null )
		{
			On_MusicEvent();
		}
#endif
	}

	void onInitFinishDelay()
	{
		onInitFinish("100");
	}

	public void onInitFinish(string code) {
#if UNITY_ANDROID
		if( int.Parse(code) == 100 ) {
			if( On_JifeiInit != null )
			{
				On_JifeiInit(true);
			}
			bInitState = 2;
		}
		else {
			if( On_JifeiInit != null )
			{
				On_JifeiInit(false);
			}
			bInitState = 3;
		}
#endif
	}

	public void onSendBuyFinish(string tranid)
	{
		buyid = tranid;
	}

	public void onBuyFinishSucces(string tranid)
	{
#if UNITY_ANDROID
		if( On_BuyFinish != null )
		{
			On_BuyFinish(true,buytype);
		}
#endif
	}
	
	
	public void Result(string result) {
		onSendBuyFinish(string.Empty);
		Debug.Log("result = " + result);
		string[] res = result.Split('|');
		if( res[1] == "1" )
		{
			onBuyFinishSucces(string.Empty);
		}
		else
		{
			onBuyFinishFail(string.Empty);
		}
	}

	public void Result001(string result) {
		onSendBuyFinish(string.Empty);
		Debug.Log(result);
		if( result == "success" )
		{
			onBuyFinishSucces(string.Empty);
		}
		else
		{
			onBuyFinishFail(string.Empty);
		}
	}

	public void Result002(string result) {
		onSendBuyFinish(string.Empty);
		if( result == "success" )
		{
			onBuyFinishSucces(string.Empty);
		}
		else
		{
			onBuyFinishFail(string.Empty);
		}
	}

	public void Result003(string result) {
		onSendBuyFinish(string.Empty);
		if( result == "success" )
		{
			onBuyFinishSucces(string.Empty);
		}
		else
		{
			onBuyFinishFail(string.Empty);
		}
	}

	public void Result004(string result) {
		onSendBuyFinish(string.Empty);
		if( result == "success" )
		{
			onBuyFinishSucces(string.Empty);
		}
		else
		{
			onBuyFinishFail(string.Empty);
		}
	}

	public void Result005(string result) {
		onSendBuyFinish(string.Empty);
		if( result == "success" )
		{
			onBuyFinishSucces(string.Empty);
		}
		else
		{
			onBuyFinishFail(string.Empty);
		}
	}

	public void Result006(string result) {
		onSendBuyFinish(string.Empty);
		if( result == "success" )
		{
			onBuyFinishSucces(string.Empty);
		}
		else
		{
			onBuyFinishFail(string.Empty);
		}
	}

	public void Result007(string result) {
		onSendBuyFinish(string.Empty);
		if( result == "success" )
		{
			onBuyFinishSucces(string.Empty);
		}
		else
		{
			onBuyFinishFail(string.Empty);
		}
	}

	public void Result008(string result) {
		onSendBuyFinish(string.Empty);
		if( result == "success" )
		{
			onBuyFinishSucces(string.Empty);
		}
		else
		{
			onBuyFinishFail(string.Empty);
		}
	}

	public void Result009(string result) {
		onSendBuyFinish(string.Empty);
		if( result == "success" )
		{
			onBuyFinishSucces(string.Empty);
		}
		else
		{
			onBuyFinishFail(string.Empty);
		}
	}

	public void Result010(string result) {
		onSendBuyFinish(string.Empty);
		if( result == "success" )
		{
			onBuyFinishSucces(string.Empty);
		}
		else
		{
			onBuyFinishFail(string.Empty);
		}
	}

	public void onBuyFinishFail(string tranid)
	{
		if( On_BuyFinish != null )
		{
			On_BuyFinish(false,buytype);
		}
	}


	public void BuyBigGift(int which)
	{
		switch( which )
		{
		case 1:
			BuyBigGift1();
			break;
		case 2:
			BuyBigGift2();
			break;
		case 3:
			BuyBigGift3();
			break;
		case 4:
			BuyBigGift4();
			break;
		case 5:
			BuyBigGift5();
			break;
		case 6:
			BuyBigGift6();
			break;
		}
	}

	public void BuyBigGift1()
	{
		buytype = 1;
		CallOrderBigGift();
	}
	public void BuySheld()
	{
		buytype = 2;
		CallOrderShild();
	}
	public void BuyThunder()
	{
		buytype = 3;
		CallOrderThunder();
	}
	public void BuyOneLife()
	{
		buytype = 4;
		CallOrderOneLife();
	}
	public void BuyLargeLife()
	{
		buytype = 5;
		CallOrderLargeLife();
	}

	public void BuyBigGift2()
	{
		buytype = 6;
		CallOrderBigGift2();
	}
	public void BuyBigGift3()
	{
		buytype = 7;
		CallOrderBigGift3();
	}
	public void BuyBigGift4()
	{
		buytype = 8;
		CallOrderBigGift4();
	}
	public void BuyBigGift5()
	{
		buytype = 9;
		CallOrderBigGift5();
	}
	public void BuyBigGift6()
	{
		buytype = 10;
		CallOrderBigGift6();
	}


}
