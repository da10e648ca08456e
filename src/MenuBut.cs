/*
 * Handles taps on sprite buttons by polling the mouse each frame and raycasting from the main
 * camera, without using collider mouse callbacks. A press over this object swaps in the pressed
 * sprite and remembers its name in clickname. A release over it restores the normal sprite and,
 * only if the name still matches, runs an action chosen by substring tests on the object name:
 * loading scenes or calling the player, store, billing, ad or Facebook components. Input is
 * ignored while the store manager's current layer differs from ButtonLay, so setting the layer to
 * 3, as the pause branch does, leaves buttons with ButtonLay 1 inert.
 */
using UnityEngine;

public class MenuBut : MonoBehaviour {
	/// <summary>
	/// Found lazily in Update; while it is null, no layer gating applies.
	/// </summary>
	private ManageStore Ms;
	public string downName=string.Empty;
	public string upName=string.Empty;
	/// <summary>
	/// Name of the object pressed on the last mouse-down, or empty when that press missed this
	/// button; a release that does not match it only restores the sprite, so a press starting
	/// elsewhere and ending here triggers nothing.
	/// </summary>
	public string clickname=string.Empty;
	/// <summary>
	/// This button responds only when ManageStore.GetButLay returns this value.
	/// </summary>
	public int ButtonLay=1;
	RaycastHit hitt = new RaycastHit();
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Looked up each frame until an object named StoreMan is found, then cached.
		if(Ms==null)
		{
			GameObject goTemp=GameObject.Find("StoreMan");
			if(goTemp!=null)
			{
				Ms=(ManageStore)goTemp.GetComponent(typeof(ManageStore));
			}	
		}
		if(Ms!=null && Ms.GetButLay()!=ButtonLay)
		{
			return ;
		}
		// Down and up are exclusive branches, so if both occur in the same frame only the press is
		// handled.
		if (Input.GetMouseButtonDown(0))
		{
			Camera fCamera=(Camera)GameObject.Find("Main Camera").GetComponent(typeof(Camera));
			if(fCamera==null)
			{
				return;
			}
			Ray ray=fCamera.ScreenPointToRay (Input.mousePosition);
			// The mask 1<<9 is 512, so only colliders on layer 9 can be hit.
			Physics.Raycast(ray,out hitt,float.PositiveInfinity,1<<9);
			if (null != hitt.transform && hitt.transform.gameObject==this.gameObject)
			{
				clickname=hitt.transform.gameObject.name;
				exSprite fSprite=(exSprite)GetComponent(typeof(exSprite));
				// An empty downName leaves the sprite unchanged; the index test avoids re-setting
				// a sprite that is already shown.
				if(downName.Length>0)
				{
					int	i=fSprite.atlas.GetIndexByName(downName);
					if(i!=fSprite.index)
					{
						fSprite.SetSprite(fSprite.atlas,i,false);
					}	
				}

				
			}
			else
			{
				// A press anywhere else clears the remembered name and restores the up sprite.
				clickname=string.Empty;
				exSprite fSprite=(exSprite)GetComponent(typeof(exSprite));
				if(upName.Length>0)
				{
					int	i=fSprite.atlas.GetIndexByName(upName);
					if(i!=fSprite.index)
					{
						fSprite.SetSprite(fSprite.atlas,i,false);
					}	
				}	
			}
		}
		else if(Input.GetMouseButtonUp(0))
		{
			Camera fCamera=(Camera)GameObject.Find("Main Camera").GetComponent(typeof(Camera));
			if(fCamera==null)
			{
				return;
			}
			Ray ray=fCamera.ScreenPointToRay (Input.mousePosition);
			Physics.Raycast(ray,out hitt,float.PositiveInfinity,1<<9);
			if (null != hitt.transform && hitt.transform.gameObject==this.gameObject)
			{
				// The up sprite is restored before the name check, so even an unmatched release
				// returns the button to its normal look.
				exSprite fSprite=(exSprite)GetComponent(typeof(exSprite));
				if(upName.Length>0)
				{
					int	i=fSprite.atlas.GetIndexByName(upName);
					if(i!=fSprite.index)
					{
						fSprite.SetSprite(fSprite.atlas,i,false);
					}	
				}	


				if(this.clickname!=hitt.transform.gameObject.name)
				{
					return;
				}
				
				// With sound on, a name containing AgainBut, MenuBut, InviteFriendBut,
				// MoreFriendBut, nobutton or yesbutton clicks only while the player's bdiplayrand
				// is false; every other name clicks at once.
				if(staticSpeed.bSound)
				{
					GameObject goSound=GameObject.Find ("buttonsound");
					if(hitt.transform.gameObject.name.IndexOf("AgainBut")>=0 || hitt.transform.gameObject.name.IndexOf("MenuBut")>=0
					 || hitt.transform.gameObject.name.IndexOf("InviteFriendBut")>=0 ||hitt.transform.gameObject.name.IndexOf("MoreFriendBut")>=0
					 || hitt.transform.gameObject.name.IndexOf ("nobutton")>=0 ||hitt.transform.gameObject.name.IndexOf ("yesbutton")>=0)
					{
						
						GameObject gotest=GameObject.Find ("player");
						player mPlayer=(player)gotest.GetComponent(typeof(player));
						if(!mPlayer.bdiplayrand)
						{
							goSound.audio.Play ();
						}					
					}
					else
					{
						goSound.audio.Play ();
					}
				}
				
				// The first press stores 1 under AvengerIntro_Help and loads helpsce; later
				// presses read 1 and load gameplay directly. Example: a fresh install reads the
				// default 0 and shows help.
				if(hitt.transform.gameObject.name.IndexOf("PlayBut")>=0)
				{
					int helpcount=PlayerPrefs.GetInt("AvengerIntro_Help",0);
					if(helpcount>0)
					{
						Application.LoadLevel("gameplay");	
					}
					else
					{
						PlayerPrefs.SetInt("AvengerIntro_Help",1);
						Application.LoadLevel("helpsce");	
					}

					return ;
				}
				if(hitt.transform.gameObject.name.IndexOf("HelpStart")>=0)
				{
						Application.LoadLevel("gameplay");	
						return ;
				}
				// The layer is reset to 1 before the bdiplayrand check, so it stays changed even
				// when the flag cancels the restart; otherwise GameOVer runs on the store manager
				// before gameplay reloads.
				if(hitt.transform.gameObject.name.IndexOf ("AgainBut")>=0)
				{
					Ms.SetButLay(1);
					GameObject gotest=GameObject.Find ("player");
					player mPlayer=(player)gotest.GetComponent(typeof(player));
					if(mPlayer.bdiplayrand)
					{
						return ;
					}
					ManageStore msTemp=(ManageStore)GameObject.Find("StoreMan").GetComponent(typeof(ManageStore));
					msTemp.GameOVer();
					Application.LoadLevel ("gameplay");	
					return ;
				}
				// Same sequence as AgainBut, but it loads the scene at build index 0.
				if(hitt.transform.gameObject.name.IndexOf ("MenuBut")>=0)
				{
					Ms.SetButLay(1);
					GameObject gotest=GameObject.Find ("player");
					player mPlayer=(player)gotest.GetComponent(typeof(player));
					if(mPlayer.bdiplayrand)
					{
						return ;
					}
					ManageStore msTemp=(ManageStore)GameObject.Find("StoreMan").GetComponent(typeof(ManageStore));
					msTemp.GameOVer();
					Application.LoadLevel (0);	
					return;			
				}
				// Matching uses IndexOf, so any name containing the token triggers a branch, and
				// the first test in this chain that matches wins.
				if(hitt.transform.gameObject.name.IndexOf ("ScoreBut")>=0)
				{
					gamead fgame=(gamead)GameObject.Find("Main Camera").GetComponent(typeof(gamead));
					fgame.DisplayLeader();
				}
				else if(hitt.transform.gameObject.name.IndexOf ("SubmitBut")>=0)
				{
					gamead fgame=(gamead)GameObject.Find("Main Camera").GetComponent(typeof(gamead));
					fgame.SubmitScore((int)scoreDisplayer.score);
				}
				else if(hitt.transform.gameObject.name.IndexOf ("PPauseBut")>=0)
				{
					// Layer 3 makes ButtonLay-1 buttons ignore input until the layer is set back
					// to 1, as PResumeBut does.
					Ms.SetButLay(3);
					GameObject goTemp=GameObject.Find("player");
					player fPlayer=(player)goTemp.GetComponent(typeof(player));
					fPlayer.DisplayPause();
				}
				else if(hitt.transform.gameObject.name.IndexOf ("PMenuBut")>=0)
				{
					Ms.SetButLay(1);
					Application.LoadLevel (0);	
				}
				else if(hitt.transform.gameObject.name.IndexOf ("PReplayBut")>=0)
				{
					Ms.SetButLay(1);
					Application.LoadLevel ("gameplay");	
				}
				else if(hitt.transform.gameObject.name.IndexOf ("PResumeBut")>=0)
				{
					Ms.SetButLay(1);
					GameObject goTemp=GameObject.Find("player");
					player fPlayer=(player)goTemp.GetComponent(typeof(player));
					fPlayer.ResumePause();
				}
				else if(hitt.transform.gameObject.name.IndexOf ("nobutton")>=0)
				{
					Application.LoadLevel (0);	
				}
				else if(hitt.transform.gameObject.name.IndexOf ("yesbutton")>=0)
				{
					staticSpeed.brate=1;
					PlayerPrefs.SetInt("aventbrate",1);
					gamead fgame=(gamead)GameObject.Find("Main Camera").GetComponent(typeof(gamead));
					fgame.CallRate();
					// GoMenu loads scene 0 one second later, not at once.
					Invoke("GoMenu",1);
				}
				else if(hitt.transform.gameObject.name.IndexOf ("ExitBut")>=0)
				{
					GameObject goTemp=GameObject.Find("Billing");
					if(goTemp!=null)
					{
						MMScript msTemp=(MMScript)goTemp.GetComponent(typeof(MMScript));
						msTemp.CallAdSplash();
					}
				}
				else if(hitt.transform.gameObject.name.IndexOf ("ShareBut")>=0)
				{
					gamead fgame=(gamead)GameObject.Find("Main Camera").GetComponent(typeof(gamead));
					fgame.CallShareApp();
				}
				else if(hitt.transform.gameObject.name.IndexOf ("MoreBut")>=0)
				{
					GameObject goTemp=GameObject.Find("Billing");
					if(goTemp!=null)
					{
						MMScript msTemp=(MMScript)goTemp.GetComponent(typeof(MMScript));
						msTemp.CallMoreGame();
					}
				}
				else if(hitt.transform.gameObject.name.IndexOf ("FbLoginBut")>=0)
				{
					FbFun fbTemp=(FbFun)GameObject.Find("FbMan").GetComponent(typeof(FbFun));
					fbTemp.bLoginState=3;
					fbTemp.CallFbLogin();
				}
				else if(hitt.transform.gameObject.name.IndexOf ("FbLogoutBut")>=0)
				{
					FbFun fbTemp=(FbFun)GameObject.Find("FbMan").GetComponent(typeof(FbFun));
					fbTemp.CallFbLogOut();
				}
				else if(hitt.transform.gameObject.name.IndexOf ("LoginBut")>=0)
				{
					// The name FbLoginBut also contains LoginBut, so this test has to stay after
					// the FbLoginBut branch; that branch sets bLoginState to 3, this one to 1,
					// before CallFbLogin.
					FbFun fbTemp=(FbFun)GameObject.Find("FbMan").GetComponent(typeof(FbFun));
					fbTemp.bLoginState=1;
					fbTemp.CallFbLogin();
				}
				else if(hitt.transform.gameObject.name.IndexOf ("InviteFriendBut")>=0)
				{
					FbFun fbTemp=(FbFun)GameObject.Find("FbMan").GetComponent(typeof(FbFun));
					fbTemp.CallFbSendRequest();
				}
				else if(hitt.transform.gameObject.name.IndexOf ("butback")>=0)
				{
					// Clears the player's bdiplayrand flag, then destroys the hit object's parent,
					// removing the panel that holds this button.
					GameObject gotest=GameObject.Find ("player");
					player mPlayer=(player)gotest.GetComponent(typeof(player));
					mPlayer.bdiplayrand=false;
					GameObject goTemp=hitt.transform.parent.gameObject;
					GameObject.DestroyObject(goTemp);
				}
				else if(hitt.transform.gameObject.name.IndexOf ("butinvite")>=0)
				{
					FbFun fbTemp=(FbFun)GameObject.Find("FbMan").GetComponent(typeof(FbFun));
					fbTemp.CallFbSendRequest();
				}
				else if(hitt.transform.gameObject.name.IndexOf ("butchallege")>=0)
				{
					FbFun fbTemp=(FbFun)GameObject.Find("FbMan").GetComponent(typeof(FbFun));
					// The score is read from PlayerPrefs under the current scene name plus
					// "pubscore", defaulting to 0.
					int fScore=PlayerPrefs.GetInt(Application.loadedLevelName+"pubscore", 0);
					fbTemp.CallFbFeedApp(fScore);
				}
				else if(hitt.transform.gameObject.name.IndexOf ("GiftBut")>=0)
				{
					StartGame mSt=(StartGame)GameObject.Find("Main Camera").GetComponent(typeof(StartGame));
					mSt.CreateGiftPack();
				}
				else if(hitt.transform.gameObject.name.IndexOf ("ThunderBut")>=0)
				{
					GameObject	gotest=GameObject.Find ("player");
					player fPlayer=(player)gotest.GetComponent(typeof(player));
					fPlayer.ButThunder();
				}
				else if(hitt.transform.gameObject.name.IndexOf ("ShildBut")>=0)
				{
					GameObject gotest=GameObject.Find ("player");
					player fPlayer=(player)gotest.GetComponent(typeof(player));
					fPlayer.ButShild();
				}
				else if(hitt.transform.gameObject.name.IndexOf ("ZheButExit")>=0)
				{
					Application.LoadLevel(0);	
				}
				else if(hitt.transform.gameObject.name.IndexOf ("HelpReturn")>=0)
				{
					Application.LoadLevel(0);	
				}
				else if(hitt.transform.gameObject.name.IndexOf ("HelpBut")>=0)
				{
					Application.LoadLevel("HelpHint");	
				}
				else if(hitt.transform.gameObject.name.IndexOf ("AboutBut")>=0)
				{
					Application.LoadLevel("ZheRen");	
				}
			}
			else
			{
				exSprite fSprite=(exSprite)GetComponent(typeof(exSprite));
				if(upName.Length>0)
				{
					int	i=fSprite.atlas.GetIndexByName(upName);
					if(i!=fSprite.index)
					{
						fSprite.SetSprite(fSprite.atlas,i,false);
					}	
				}	
			}
		}
	}
	/// <summary>
	/// Invoked by name from the yesbutton branch.
	/// </summary>
	public void GoMenu()
	{
		Application.LoadLevel (0);	
	}
}
