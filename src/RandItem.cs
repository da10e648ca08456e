/*
 * Shows one ranked row. SetItem stores a player's name, rank, score and id and writes them into
 * three child TextMesh objects. For the profile picture it shows a stored <id>.jpg from persistent
 * storage, or DefaultPic when that file is absent. Update keeps checking for the file while the
 * default is shown and switches to it once it appears. Start repeats the same display step after
 * finding the children by name.
 */
using UnityEngine;
using System.Collections;

public class RandItem : MonoBehaviour {
	private string UserName;
	private string UserNo;
	private string UserScore;
	private string UserCode;
	public Texture2D DefaultPic;
	public GameObject ProfilePic;
	public GameObject NoText;
	public GameObject ScoreText;
	public GameObject NameText;
	StartGame userdata;
	/// <summary>
	/// True once a file load has started, which stops Update from starting a new load every frame.
	/// </summary>
	bool bUseDownPic;
	// Use this for initialization
	void Start () 
	{
	
		userdata=(StartGame)GameObject.Find("Main Camera").GetComponent(typeof(StartGame));
		
		ProfilePic=transform.FindChild("ProfilePic").gameObject;		
		NoText=transform.FindChild("NoText").gameObject;		
		ScoreText=transform.FindChild("ScoreText").gameObject;		
		NameText=transform.FindChild("NameText").gameObject;		

		if(isExist(UserCode+".jpg"))
		{
			bUseDownPic=true;
			StartCoroutine(StartGetPic(UserCode));	
		}
		else
		{
			bUseDownPic=false;
			ProfilePic.renderer.material.mainTexture=DefaultPic;
		}
		TextMesh textTemp=(TextMesh) NoText.GetComponent(typeof(TextMesh));
		textTemp.text=UserNo;

		textTemp=(TextMesh) NameText.GetComponent(typeof(TextMesh));
		textTemp.text=UserName;

		textTemp=(TextMesh) ScoreText.GetComponent(typeof(TextMesh));
		textTemp.text=UserScore;	
	}
	
	// Update is called once per frame
	void Update () {
		// A null or empty id never starts a load, so such rows keep DefaultPic.
		if(!bUseDownPic && UserCode!=null && UserCode.Length>0)
		{
			if(isExist(UserCode+".jpg"))
			{
				bUseDownPic=true;
				StartCoroutine(StartGetPic(UserCode));	
			}	
		}
	}
	public void SetItem(string name,string no,string score,string id)
	{
		UserName=name;
		UserNo=no;
		UserScore=score;
		UserCode=id;	
		if(isExist(UserCode+".jpg"))
		{
			bUseDownPic=true;
			StartCoroutine(StartGetPic(UserCode));	
		}	
		else
		{
			bUseDownPic=false;
			ProfilePic.renderer.material.mainTexture=DefaultPic;
		}
		TextMesh textTemp=(TextMesh) NoText.GetComponent(typeof(TextMesh));
		textTemp.text=UserNo;

		textTemp=(TextMesh) NameText.GetComponent(typeof(TextMesh));
		textTemp.text=UserName;

		textTemp=(TextMesh) ScoreText.GetComponent(typeof(TextMesh));
		textTemp.text=UserScore;
	}
	private bool isExist(string name)
	{
		System.IO.FileInfo t = new System.IO.FileInfo(Application.persistentDataPath + "//" + name); 
		if(!t.Exists) 
		{ 
			return false;
		} 	
		else
		{
			return true;
		}
	}	
     public IEnumerator StartGetPic(string urltemp)
     {
		WWW www = null;
		Texture2D tex=null;
		string path="file://"+Application.persistentDataPath+"/"+urltemp+".jpg";
		www = new WWW(path);
		yield return www;
		if(www.isDone)
		{
			tex=www.texture;
			ProfilePic.renderer.material.mainTexture=tex;
		}
     }
}
