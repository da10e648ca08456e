/*
 * Keeps a list of game promotion entries and picks which one to show. Awake fills the list from
 * DestArray with textures and tracking links, then Start runs a coroutine that downloads an
 * XML-like feed and scans it by substring search, one "<gamead>" block at a time. Blocks whose
 * display is "true" add entries or replace a known entry's picture and link; other blocks mark the
 * named entry as not displayable. The three pickers share DisplayIndex as the last pick, and
 * DontDestroyOnLoad keeps the list alive across scene loads.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

public class ManageAd : MonoBehaviour {
	
	/// <summary>
	/// One promoted game; localtex comes from LocalTex, adtex is reset to null whenever the feed
	/// gives a new picurl, and bDisplay decides whether pickers may choose it.
	/// </summary>
	public class AdData
	{
		public string name;
		public string picurl;//ad image from server
		public string adurl;//destination url
		public Texture2D adtex;//ad image from server
		public Texture2D localtex;//local ad image
		public bool bDisplay;
	}
	/// <summary>
	/// The nine seeded entries come first in DestArray order, so index k matches LocalTex[k];
	/// entries known only from the feed are appended after them with a null localtex.
	/// </summary>
	public List<AdData> AdList = new List<AdData>();
	public string xmlstr = "";
	/// <summary>
	/// Set from the feed's first display value: any value containing "false" clears it, anything
	/// else sets it.
	/// </summary>
	public bool globladis = true;
	
	private int AdIndex = -1;
	/// <summary>
	/// This game's own name; GetNextAd, GetExistDisplay and the feed parser skip entries with it,
	/// and links send it as srcid.
	/// </summary>
	private string srcid = "werewolf_avenger";
	private string[] DestArray = new string[] {"bomb_expert", "feed_me", "unblock_car", "tomb_jewels", "all", "light_up", "3d_bowling", "darts_man", "bmx_monkey"};
	
	/// <summary>
	/// Needs at least DestArray.Length elements, because Awake reads LocalTex[k] for every k.
	/// </summary>
	public Texture2D[] LocalTex = new Texture2D[9];
	
	private string LocalDestUrl = "http://www.adportal.example/unity/from_gamead.php?";
	/// <summary>
	/// Starts at -1, so the first pick may be any index.
	/// </summary>
	private int DisplayIndex = -1;
	// Use this for initialization
	
	void Awake()
	{
		for(int k=0; k< DestArray.Length; k++)
		{
			AdData ad = new AdData();
			ad.name = DestArray[k];
			ad.picurl = "";
			// For k = 1 this gives LocalDestUrl followed by
			// "srcid=werewolf_avenger&destid=feed_me".
			ad.adurl = LocalDestUrl + "srcid=" + srcid + "&destid=" + ad.name;
			ad.localtex = LocalTex[k];
			ad.adtex = null;
			ad.bDisplay = true;
			AdList.Add(ad);	
		}
	}
	
	void Start () 
	{
		DontDestroyOnLoad(this);
		
		globladis = true;
		StartCoroutine(ParseXml());
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public int GetNextAd()
	{
		// Picks at random an entry other than the last shown one that is displayable and not this
		// game; if none is, the last shown one stays.
		bool bOther = false;
		// This first pass proves a candidate exists, so the random loop below is sure to end.
		for(int i=0; i<AdList.Count; i++)
		{
			if( i != DisplayIndex && AdList[i].bDisplay && AdList[i].name != srcid)
			{
				bOther = true;
			}
		}
		if( !bOther )
		{
			// With no candidate, this is -1 if nothing has been picked yet.
			return DisplayIndex;
		}
		while(true)
		{
			// Range with int bounds excludes the maximum, giving 0 to Count-1; with 3 candidates
			// among 9 entries each draw hits with chance 1/3.
			int index = UnityEngine.Random.Range(0, AdList.Count);
			//will skip itself and displayindex
			if( index != DisplayIndex && AdList[index].bDisplay && AdList[index].name != srcid)
			{
				DisplayIndex = index;
				return index;
			}
		}
	}
	
	/// <summary>
	/// Ignores bDisplay but still skips this game, and records the pick in DisplayIndex.
	/// </summary>
	public int GetExistDisplay()
	{
		while(true)
		{
			// Only the seeded entries are drawn, because the range is DestArray.Length rather than
			// AdList.Count.
			int index = UnityEngine.Random.Range(0, DestArray.Length);
			if( AdList[index].name != srcid)
			{
				DisplayIndex = index;
				break;
			}
		}
		return DisplayIndex;
	}
	
	public int GetDisplay()
	{
		// Unlike GetNextAd, this may repeat the last index and does not exclude this game; if no
		// entry is displayable, the last index stays.
		if( !AdList.Exists(a => a.bDisplay) )
		{
			// The Exists check guards the loop below, which would never end if no entry were
			// displayable.
			return DisplayIndex;
		}
		while(true)
		{
			DisplayIndex = UnityEngine.Random.Range(0, AdList.Count);
			if( AdList[DisplayIndex].bDisplay)
			{
				return DisplayIndex;
			}
		}
	}
	
	/// <summary>
	/// Exact, case-sensitive match that returns the first hit; ParseXml uses null to decide whether
	/// to append a new entry.
	/// </summary>
	private AdData FindAd(string name)
	{
		for(int i=0; i<AdList.Count; i++)
		{
			if(AdList[i].name == name)
			{
				return AdList[i];
			}
		}
		return null;
	}
	
	private IEnumerator ParseXml() 
	{
		WWW www = null;
		www = new WWW("http://gamead.adportal.example/web_ad/ad.xml");

		yield return www;
		// On any download error the list keeps its Awake values.
		if(www.error != null)
	    {
			yield break;
        }
		
		if(www.isDone)
	    {
			bool bReturn = false;
			// C# forbids yield inside a try that has a catch, so the failure is recorded in
			// bReturn and the coroutine stops after the block.
			try
			{
        		xmlstr = www.text;
			}
			catch
			{
				bReturn = true;
			}
			if(bReturn)
			{
				yield break;
			}
			
			if(xmlstr.Length <= 0)
			{
				yield break;
			}

			int posstart = 0;
			string glurl = "";
			//end
			if(xmlstr.IndexOf("</unityplay>", posstart) < 0)
			{
				// Text without the closing "</unityplay>" is treated as incomplete and ignored.
				yield break;
			}
		
			//from_gamead.php
			posstart = 0;
			int pos1 = xmlstr.IndexOf("<adurl>", posstart);
			int pos2 = xmlstr.IndexOf("</adurl>", posstart);				
			// 7 is the length of "<adurl>"; for "<adurl>abc</adurl>" at 0, pos2 is 10, giving
			// Substring(7, 3) = "abc".
			glurl = xmlstr.Substring(pos1+7, pos2-pos1-7);
			glurl = glurl.Trim();
			
		    pos1 = xmlstr.IndexOf("<display>", posstart);
			pos2 = xmlstr.IndexOf("</display>", posstart);		
			// 9 is the length of "<display>"; this reads the first display tag in the text.
			string tempgl = xmlstr.Substring(pos1+9, pos2-pos1-9);
			tempgl = tempgl.Trim();
			
			if(tempgl.IndexOf("false") >= 0)
			{
				globladis = false;
				yield return null;
			}
			else
			{
				globladis = true;
			}
			
			// Each "<gamead>" is found from posstart, and tags inside it are searched from that
			// point too, so they come from this block.
			while(true)
			{
				//<gamead> </gamead>
				posstart = xmlstr.IndexOf("<gamead>", posstart);
				if(posstart < 0)
	   			{
					break;
	   			}
	   			
	   			//<display> </display>
	   			pos1 = xmlstr.IndexOf("<display>", posstart);
				pos2 = xmlstr.IndexOf("</display>", posstart);
	   			string display = xmlstr.Substring(pos1+9, pos2-pos1-9);
	            display = display.Trim();

				// Only the exact trimmed value "true" counts; any other value, "True" included,
				// hides the entry.
				if (display == "true")
				{
					//<name> </name>
		   			pos1 = xmlstr.IndexOf("<name>", posstart);
					pos2 = xmlstr.IndexOf("</name>", posstart);
		   			string namestr = xmlstr.Substring(pos1+6, pos2-pos1-6);
		             namestr = namestr.Trim();
					if(namestr == srcid)
					{
						// posstart must move past this "<gamead>", or the next search would find
						// the same block again forever.
						posstart++;
						continue;
					}
					
		   			pos1 = xmlstr.IndexOf("<picurl>", posstart);
					pos2 = xmlstr.IndexOf("</picurl>", posstart);
		   			string picurl = xmlstr.Substring(pos1+8, pos2-pos1-8);
		            picurl = picurl.Trim();
	
		   			pos1 = xmlstr.IndexOf("<desturl>", posstart);//overwrite glurl
					pos2 = xmlstr.IndexOf("</desturl>", posstart);
		   			string urlstr = xmlstr.Substring(pos1+9, pos2-pos1-9);
		             urlstr = urlstr.Trim();
					//if not defined, use glurl
					if (urlstr.Length == 0)
					{
						// An empty desturl falls back to glurl; for glurl G and name "feed_me"
						// this gives "G?srcid=werewolf_avenger&destid=feed_me".
						urlstr = glurl + "?srcid="+srcid+"&destid="+namestr;
					}

					AdData ad = FindAd(namestr);
					if(ad == null)
					{
						ad = new AdData();
						ad.name = namestr;
						ad.picurl = picurl;
						ad.adurl = urlstr;
						ad.localtex = null;
						ad.adtex = null;
						ad.bDisplay = true;
						AdList.Add(ad);
					}
					else
					{
						// An existing entry keeps its localtex and bDisplay; only its link and
						// picture change.
						ad.adurl = urlstr;
						ad.adtex = null;
						ad.picurl = picurl;
					}
				}
				else
				{
					//<name> </name>
		   			pos1 = xmlstr.IndexOf("<name>", posstart);
					pos2 = xmlstr.IndexOf("</name>", posstart);
		   			string namestr = xmlstr.Substring(pos1+6, pos2-pos1-6);
		            namestr = namestr.Trim();
					
					AdData ad = FindAd(namestr);
					// Names that are not in the list are ignored here, not added.
					if(ad != null)
					{
						ad.bDisplay = false;
					}
				}
				
				posstart++;
				
			}
        }
		
		yield return null;
    }
	
}
