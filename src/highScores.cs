/*
 * Draws an online leaderboard screen with IMGUI and lets the player submit the saved best score.
 * GetScores and AddScoreWithPipe both put the service's reply into highScoresString. The reply is
 * pipe-delimited text with one line per entry. OnGUI splits that text on every pass to draw a
 * column of names and a column of scores. Start reads the local scores from PlayerPrefs and sets
 * the name field to the device name.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
public class highScores : MonoBehaviour
{
	private float cScore;
	private float bScore;
	private string PRIVATEURL = "http://dreamlo.com/lb/YOUR_PRIVATE_KEY";
	private string PUBLICURL = "http://dreamlo.com/lb/YOUR_PUBLIC_CODE";
	private string highScoresString = string.Empty;
	public GUISkin skin1;
	public GUISkin skin2;
	private bool submitScore = false;
	public Vector2 scrollPosition = Vector2.zero;
	public GUIText currentScore;
	public GUIText bestScore;
	public string playerName = "Enter Your Name";
	public float scoreSpace = 12;
	public float namesSpace;
	#region PrivateMethods
	IEnumerator AddScoreWithPipe ()
	{	
		// The name is cleaned of '/' and '|', which the pipe reply format and the URL path use
		// as separators, then URL-escaped; the best score is rounded to an int.
		WWW www = new WWW(PRIVATEURL + "/add-pipe/" + WWW.EscapeURL(Clean(playerName)) + "/" + Mathf.RoundToInt(bScore));
		// The service's reply to the add request replaces the current list text.
		yield return www;
		highScoresString = www.text;
	}
	IEnumerator GetScores()
	{
		WWW www = new WWW(PUBLICURL + "/pipe");
		yield return www;
		highScoresString = www.text;
	}
	
	private string Clean(string s)	
	{
		s = s.Replace("/",string.Empty);
		s = s.Replace("|",string.Empty);
		return s;
	}
	#endregion
	
	void Start()
	{
		cScore = PlayerPrefs.GetFloat("score");
		bScore = PlayerPrefs.GetFloat("bestScore");
		playerName = SystemInfo.deviceName;
		// On screens under 700 pixels tall, skin2 replaces skin1.
		if (Screen.height < 700)
		{
			skin1 = skin2;
		}
	}
	
	void Update()
	{
		// Escape loads scene 0, while the BACK button loads "MainMenu" by name.
		if (Input.GetKey(KeyCode.Escape))
		{
			Application.LoadLevel(0);
		}
	}
	
	void OnGUI ()
	{
		GUI.skin = skin1;
		
		if (GUI.Button(new Rect(Screen.width - 120, Screen.height - 40,100,40),"BACK"))
		{
			Application.LoadLevel("MainMenu");
		}
		GUI.Box(new Rect(Screen.width/5.5f,Screen.height/5,Screen.width/1.5f,Screen.height/1.8f),"HighScores");
		scrollPosition = GUI.BeginScrollView(new Rect(Screen.width/5.5f,Screen.height/4,Screen.width/1.5f,Screen.height/2),scrollPosition,new Rect(0,0,0,Screen.height));
		int count = 0;
		// Text shorter than 50 characters counts as not loaded, so GetScores starts again on every
		// OnGUI pass until a longer reply arrives.
		if (highScoresString.Length < 50)
		{
			StartCoroutine("GetScores");
			GUI.Label( new Rect(new Rect(Screen.width/28,30*count,Screen.width/2,30)),"Getting Data....plz wait");
		}
		string[] getScores = highScoresString.Split(new char[1] {'\n'},StringSplitOptions.RemoveEmptyEntries);
		foreach( string highscore in getScores)
		{
			// For a line "p1|120", column one shows "p1" and column two shows "120"; lines with
			// fewer than two non-empty fields are skipped.
			string[] otherdata = highscore.Split(new char[1] {'|'},StringSplitOptions.RemoveEmptyEntries);
			if (otherdata.Length < 2)
			{
				continue;
			}
			
			GUI.Label(new Rect(namesSpace,30*count,Screen.width/2,30),string.Empty + otherdata[0]);
			GUI.Label(new Rect(Screen.width/scoreSpace,30*count,Screen.width/2,30),string.Empty + otherdata[1]);
			count++;
		}
		GUI.EndScrollView();
		
		// The name field takes at most 25 characters.
		playerName = GUI.TextField(new Rect(10,Screen.height-90,200,40),playerName,25);
		if (GUI.Button(new Rect(10,Screen.height-40,200,40),"Submit Score   " + Mathf.RoundToInt(bScore)))
		{
			StartCoroutine (AddScoreWithPipe());
		}
	}
}
