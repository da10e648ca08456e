/*
 * Toggles game sound with one sprite button: the up sprite stands for sound on and the down sprite
 * for off. The shared staticSpeed.bSound flag decides both the sprite and whether mbackaudio
 * plays. Taps are detected by the same camera raycast against layer 9, with the same ButtonLay
 * gating, as the other menu buttons. Outside changes arrive through the static
 * MMScript.On_MusicEvent, which Start subscribes to and OnDestroy unsubscribes from, so the event
 * stops reaching this object once it is destroyed.
 */
using UnityEngine;

public class SoundBut : MonoBehaviour {
	
	public AudioSource mbackaudio;
	private ManageStore Ms;
	public string downName=string.Empty;
	public string upName=string.Empty;
	public string clickname=string.Empty;
	RaycastHit hitt = new RaycastHit();
	public int ButtonLay=1;
	void Start () 
	{
		MMScript.On_MusicEvent+=DealMusicOn;
		if(staticSpeed.bSound)
		{
			exSprite exs=(exSprite)GetComponent(typeof(exSprite));
			int	i=exs.atlas.GetIndexByName(upName);
			if(i!=exs.index)
			{
				exs.SetSprite(exs.atlas,i,false);
			}	
			mbackaudio.Play();
		}
		else
		{
			exSprite exs=(exSprite)GetComponent(typeof(exSprite));
			int	i=exs.atlas.GetIndexByName(downName);
			if(i!=exs.index)
			{
				exs.SetSprite(exs.atlas,i,false);
			}
			mbackaudio.Stop();
		}
	}	
	void OnDestroy()
	{
		MMScript.On_MusicEvent-=DealMusicOn;	
	}
	/// <summary>
	/// Re-syncs the sprite and music to the current flag; Stop before Play restarts the track from
	/// the beginning even if it was already playing.
	/// </summary>
	public void DealMusicOn()
	{
		if(staticSpeed.bSound)
		{
			exSprite exs=(exSprite)GetComponent(typeof(exSprite));
			int	i=exs.atlas.GetIndexByName(upName);
			if(i!=exs.index)
			{
				exs.SetSprite(exs.atlas,i,false);
			}	
			mbackaudio.Stop();
			mbackaudio.Play();
		}
		else
		{
			exSprite exs=(exSprite)GetComponent(typeof(exSprite));
			int	i=exs.atlas.GetIndexByName(downName);
			if(i!=exs.index)
			{
				exs.SetSprite(exs.atlas,i,false);
			}
			mbackaudio.Stop();
		}		
	}
	// Update is called once per frame
	void Update () 
	{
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
		if (Input.GetMouseButtonDown(0))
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
				clickname=hitt.transform.gameObject.name;
				exSprite fSprite=(exSprite)GetComponent(typeof(exSprite));
				if(downName.Length>0)
				{
					 int	i;
					 // While pressed, the button shows the sprite of the opposite state, the one a
					 // release will switch to.
					 if(staticSpeed.bSound)
					 {
					 	i=fSprite.atlas.GetIndexByName(downName);
					 }
					 else
					 {
					 	i=fSprite.atlas.GetIndexByName(upName);
					 }
					
					if(i!=fSprite.index)
					{
						fSprite.SetSprite(fSprite.atlas,i,false);
					}	
				}
			}
			else
			{
				clickname=string.Empty;
				exSprite fSprite=(exSprite)GetComponent(typeof(exSprite));
				if(upName.Length>0)
				{
					int	i;
					if(staticSpeed.bSound)
					{
						i=fSprite.atlas.GetIndexByName(upName);
					}
					else
					{
						i=fSprite.atlas.GetIndexByName(downName);
					}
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
			// There is no clickname check here, so any release over this button toggles, even if
			// the press began elsewhere.
			if (null != hitt.transform && hitt.transform.gameObject==this.gameObject)
			{					
					// The click plays before the flag flips, so turning sound off still clicks
					// once, while turning it on is silent.
					if(staticSpeed.bSound)
					{
						GameObject goSound=GameObject.Find ("buttonsound");
						goSound.audio.Play ();					
					}	
					exSprite fSprite=(exSprite)GetComponent(typeof(exSprite));
					
					
					
					// The toggle sits inside this check, so with an empty upName the flag never
					// changes.
					if(upName.Length>0)
					{
						int	i;		
						if(staticSpeed.bSound)
						{
							i=fSprite.atlas.GetIndexByName(downName);
							staticSpeed.bSound=false;	
							mbackaudio.Stop();
						}
						else
						{
							i=fSprite.atlas.GetIndexByName(upName);
							staticSpeed.bSound=true;
							mbackaudio.Play();
						}										
						if(i!=fSprite.index)
						{
							fSprite.SetSprite(fSprite.atlas,i,false);
						}	
					}	
					return ;
			}
			else
			{
				// A release elsewhere only redraws the sprite for the current state.
				exSprite fSprite=(exSprite)GetComponent(typeof(exSprite));
				if(upName.Length>0)
				{
					int	i;
					if(staticSpeed.bSound)
					{
						i=fSprite.atlas.GetIndexByName(upName);
					}
					else
					{
						i=fSprite.atlas.GetIndexByName(downName);
					}
					if(i!=fSprite.index)
					{
						fSprite.SetSprite(fSprite.atlas,i,false);
					}	
				}	
			}
		}
	}
}
