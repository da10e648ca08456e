/*
 * A sprite button driven by Unity's collider mouse callbacks, not by raycasts: entering or
 * pressing shows downName, and leaving or releasing shows upName. A release over the same collider
 * also runs DealButtonUp. Every callback is ignored while the store manager's layer differs from
 * ButtonLay. The gift-panel actions in DealButtonUp set that layer back to 1 or 3 and destroy the
 * panel.
 */
using UnityEngine;

public class MoMenuBut : MonoBehaviour {
	exSprite exSNum;
	private ManageStore Ms;
	public string downName=string.Empty;
	public string upName=string.Empty;
	public int ButtonLay=2;
	// Use this for initialization
	void Start () 
	{	
		// Cached once; SetDownPic and SetUpPic depend on it, so they need Start to have run.
		exSNum=(exSprite)GetComponent(typeof(exSprite));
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
	}
	public void SetDownPic()
	{
		if(downName.Length>0)
		{
			int	i=exSNum.atlas.GetIndexByName(downName);
			if(i!=exSNum.index)
			{
				exSNum.SetSprite(exSNum.atlas,i,false);
			}	
		}	
	}
	public void SetUpPic()
	{
		if(upName.Length>0)
		{
			int	i=exSNum.atlas.GetIndexByName(upName);
			if(i!=exSNum.index)
			{
				exSNum.SetSprite(exSNum.atlas,i,false);
			}	
		}	
	}
	void OnMouseDown()
	{
		if(Ms!=null && Ms.GetButLay()!=ButtonLay)
		{
			return ;
		}
		SetDownPic();
		
	}
	void OnMouseEnter()
	{
		if(Ms!=null && Ms.GetButLay()!=ButtonLay)
		{
			return ;
		}
		SetDownPic();
	}
	/// <summary>
	/// OnMouseUpAsButton fires only when the release is over the collider that got the press, so
	/// the sprite reset and the action happen together.
	/// </summary>
	void OnMouseUpAsButton()
	{
		if(Ms!=null && Ms.GetButLay()!=ButtonLay)
		{
			return ;
		}
		SetUpPic();
		DealButtonUp();
	}
	void OnMouseExit()
	{
		if(Ms!=null && Ms.GetButLay()!=ButtonLay)
		{
			return ;
		}
		SetUpPic();
	}
	/// <summary>
	/// Names are compared exactly. The Sce variants restore layer 3 instead of 1, and both Get
	/// buttons buy the gift number RandomGift chose (1 to 6) before destroying the parent panel.
	/// </summary>
	void DealButtonUp()
	{
		if(gameObject.name=="GiftExitBut")
		{
				if(staticSpeed.bSound)
				{
					GameObject goSound=GameObject.Find ("buttonsound");
					goSound.audio.Play ();					
				}	
				Ms.SetButLay(1);
				GameObject.DestroyObject(transform.parent.gameObject);			
		}
		else if(gameObject.name=="GiftGetBut")
		{
				if(staticSpeed.bSound)
				{
					GameObject goSound=GameObject.Find ("BuySound");
					goSound.audio.Play ();					
				}
				MMScript mmTemp=(MMScript)GameObject.Find("Billing").GetComponent(typeof(MMScript));
				Ms.SetButLay(1);
				mmTemp.BuyBigGift(RandomGift.whichGift);
				GameObject.DestroyObject(transform.parent.gameObject);			
		}
		
		
		else if(gameObject.name=="GiftExitButSce")
		{
				if(staticSpeed.bSound)
				{
					GameObject goSound=GameObject.Find ("buttonsound");
					goSound.audio.Play ();					
				}	
				Ms.SetButLay(3);
				GameObject.DestroyObject(transform.parent.gameObject);			
		}
		else if(gameObject.name=="GiftGetButSce")
		{
				if(staticSpeed.bSound)
				{
					GameObject goSound=GameObject.Find ("BuySound");
					goSound.audio.Play ();					
				}
				MMScript mmTemp=(MMScript)GameObject.Find("Billing").GetComponent(typeof(MMScript));
				Ms.SetButLay(3);
				mmTemp.BuyBigGift(RandomGift.whichGift);
				GameObject.DestroyObject(transform.parent.gameObject);			
		}
	}
}
