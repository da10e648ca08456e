/*
 * Drives a gift button. It listens for finished purchases from MMScript, removes itself once a big
 * gift is owned, and swaps its sprite on press and release. Mouse handling is ignored unless the
 * store's current button layer equals ButtonLay. Releasing the button named GiftBut opens a gift
 * pack and moves the store to layer 2.
 */
using UnityEngine;

public class GiftMenu : MonoBehaviour 
{
	public GameObject GiftPack;
	public string	downName = string.Empty;
	public string	upName = string.Empty;
	public float	zPos = 30f;
	public int		ButtonLay = 1;
	public bool     bShake = true;
	exSprite exSNum;

	ManageStore Ms;

	public delegate void OnBigGiftClick();
	public static event OnBigGiftClick On_GiftClick;

	public delegate void OnGiftButDistroy();
	public static event OnGiftButDistroy On_GiftDestroy;


	// Use this for initialization
	void Start () 
	{
		MMScript.On_BuyFinish += new MMScript.OnBuyFinish(BuyFinish);
		// A nonzero saved value destroys the button at start, after telling On_GiftDestroy
		// listeners.
		int iBiged = PlayerPrefs.GetInt("BigGiftGet",0);
		exSNum = (exSprite)GetComponent(typeof(exSprite));
		if( iBiged != 0 )
		{
			if( On_GiftDestroy != null )
			{
				On_GiftDestroy();
			}
			DestroyObject(gameObject);
		}
		else if( bShake )
		{
			iTween.ShakePosition(gameObject,iTween.Hash("x", 4f,"looptype", iTween.LoopType.loop,"time", 2f));
		}
	}

	public void BuyFinish(bool bResult,int itype)
	{
		if( bResult )
		{
			switch( itype )
			{
			// These are the buytype values MMScript sets for its six big gift purchases.
			case 1:
			case 6:
			case 7:
			case 8:
			case 9:
			case 10:
				DestroyObject( gameObject );
				break;
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Looked up every frame until the StoreMan object exists; until then the layer checks let
		// every event through.
		if( Ms == null )
		{
			GameObject storeMan = GameObject.Find("StoreMan");
			if( storeMan != null )
			{
				Ms = (ManageStore)storeMan.GetComponent(typeof(ManageStore));
			}
		}
	}
	public void SetDownPic()
	{
		if( downName.Length > 0 )
		{
			// Swaps to the named atlas frame only when it differs from the frame already shown.
			int findex = exSNum.atlas.GetIndexByName(downName);
			if( findex != exSNum.index )
			{
				exSNum.SetSprite(exSNum.atlas,findex,false);
			}
		}
	}
	public void SetUpPic()
	{
		if( Ms != null && Ms.GetButLay() != ButtonLay )
		{
			return;
		}
		if( upName.Length > 0 )
		{
			int findex = exSNum.atlas.GetIndexByName(upName);
			if( findex != exSNum.index )
			{
				exSNum.SetSprite(exSNum.atlas,findex,false);
			}
		}
	}

	void OnMouseDown()
	{
		if( Ms != null )
		{
			if( Ms.GetButLay() != ButtonLay )
			{
				return;
			}
		}
		SetDownPic();
	}
	void OnMouseEnter()
	{
		if( Ms != null )
		{
			if( Ms.GetButLay() != ButtonLay )
			{
				return;
			}
		}
		SetDownPic();
	}
	void OnMouseUp()
	{
		if( Ms != null )
		{
			if( Ms.GetButLay() != ButtonLay )
			{
				return;
			}
		}
		SetUpPic();
		if( staticSpeed.bSound )
		{
			GameObject markbut = GameObject.Find("BuySound");
			markbut.audio.Play();
		}
		DealButtonUp();
	}
	void OnMouseExit()
	{
		if( Ms != null )
		{
			if( Ms.GetButLay() != ButtonLay )
			{
				return;
			}
		}
		SetUpPic();
	}
	void DealButtonUp()
	{
		if( gameObject.name == "GiftBut" )
		{
			GameObject newPack = Instantiate(GiftPack) as GameObject;
			newPack.transform.position = new Vector3(newPack.transform.position.x,newPack.transform.position.y,zPos);
			newPack.transform.name = "GiftPack";
			if( On_GiftClick != null )
			{
				On_GiftClick();
			}
			// Layer 2 no longer matches the default ButtonLay of 1, so this button ignores further
			// clicks.
			Ms.SetButLay(2);
			iTween.Stop(gameObject);
		}
	}
	void OnDestroy()
	{
		// Removing a new delegate for the same method and instance unsubscribes the one added in
		// Start.
		MMScript.On_BuyFinish -= new MMScript.OnBuyFinish(BuyFinish);
	}
}
