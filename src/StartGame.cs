/*
 * Runs the start menu: it slides the menu buttons into place, makes sure one StoreMan and one
 * Billing object exist, and picks whether the daily gift button or the sound button shows. The
 * gift state lives in PlayerPrefs as a last-gift date and a got-gift flag. DealBigGift reads it at
 * start, and InitMMComplete writes it when billing init reports back. OnDestroy removes both event
 * handlers.
 */
using System;
using UnityEngine;

public class StartGame : MonoBehaviour
{
	public GameObject StoreObj;
	public GameObject MMObj;
	public GameObject GiftPack;
	public GameObject Soundbut;
	public GameObject GiftBut;
	/// <summary>
	/// Set to 1 once InitMMComplete creates today's gift pack, so GiftMoveOver then skips the
	/// shake.
	/// </summary>
	private int bCreateGift;
	public GameObject PlayObj;
	public GameObject MoreObj;
	public GameObject HelpObj;
	public GameObject AboutObj;
	public GameObject ExitObj;

	void Awake ()
	{
		MMScript.On_JifeiInit += new MMScript.OnInitFinish (InitMMComplete);
	}

	// Use this for initialization
	void Start ()
	{
		if (PlayObj != null) {
			iTween.MoveTo (PlayObj, iTween.Hash ("x", 0f, "time", 1f, "easetype", iTween.EaseType.linear));
		}
		if (MoreObj != null) {
			iTween.MoveTo (MoreObj, iTween.Hash ("x", 0f, "time", 1f, "easetype", iTween.EaseType.linear));
		}
		if (HelpObj != null) {
			iTween.MoveTo (HelpObj, iTween.Hash ("x", 0f, "time", 1f, "easetype", iTween.EaseType.linear));
		}
		if (AboutObj != null) {
			iTween.MoveTo (AboutObj, iTween.Hash ("x", 0f, "time", 1f, "easetype", iTween.EaseType.linear));
		}
		if (ExitObj != null) {
			iTween.MoveTo (ExitObj, iTween.Hash ("x", 0f, "time", 1f, "easetype", iTween.EaseType.linear));
		}
		bCreateGift = 0;
		MMScript.On_BuyFinish += new MMScript.OnBuyFinish (BuyFinish);

		// The store manager is created only if none exists, and naming it StoreMan lets later Find
		// calls reach it. An existing one is reset to button layer 1, the layer that UiBut buttons
		// with ButtonLay 1 answer to.
		if (GameObject.Find ("StoreMan") == null) {
			GameObject store = Instantiate (StoreObj) as GameObject;
			store.transform.name = "StoreMan";
		} else {
			GameObject storeMan = GameObject.Find ("StoreMan");
			if (storeMan != null) {
				ManageStore manageStore = storeMan.GetComponent<ManageStore> ();
				manageStore.SetButLay (1);
			}
		}

		GameObject billing = GameObject.Find ("Billing");
		if (billing == null) {
			GameObject billingObj = Instantiate (MMObj) as GameObject;
			billingObj.transform.name = "Billing";
		}
		DealBigGift ();
	}

	public void BuyFinish (bool bResult, int itype)
	{
		if (bResult) {
			// Successful purchases of types 1 and 6 to 10 bring the sound button back to x 0;
			// anything else changes nothing.
			switch (itype) {
			case 1:
			case 6:
			case 7:
			case 8:
			case 9:
			case 10:
				iTween.MoveTo (Soundbut, iTween.Hash ("x", 0f, "time", 0.3f, "easetype", iTween.EaseType.linear));
				break;
			default:
				break;
			}
		}
	}

	public void DealBigGift ()
	{
		string today = DateTime.Now.ToString ("yyyyMMdd");
		string giftDate = PlayerPrefs.GetString ("WolfBigGiftDate", string.Empty);
		int giftGet = PlayerPrefs.GetInt ("BigGiftGet", 0);
		Debug.Log (today + "  " + giftDate);
		Debug.Log ("GetGift" + giftGet);
		// Today as yyyyMMdd is compared with the stored gift date. The gift path runs on a new day
		// or while the flag is 0; otherwise the sound button shows and the gift button is hidden.
		if (today != giftDate || giftGet == 0) {
			iTween.MoveTo (Soundbut, iTween.Hash ("x", -100f, "time", 1f, "easetype", iTween.EaseType.linear));
			if (giftGet == 1) {
				iTween.MoveTo (Soundbut, iTween.Hash ("x", 0f, "time", 1f, "easetype", iTween.EaseType.linear));
			} else {
				// After the slide to x 100 finishes, GiftMoveOver on this object starts the shake.
				iTween.MoveTo (GiftBut, iTween.Hash ("x", 100f, "time", 1f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "GiftMoveOver"));
			}
		} else {
			iTween.MoveTo (Soundbut, iTween.Hash ("x", 0f, "time", 1f, "easetype", iTween.EaseType.linear));
			GiftBut.SetActive (false);
		}
	}

	public void GiftMoveOver ()
	{
		if (bCreateGift == 0) {
			iTween.ShakePosition (GiftBut, iTween.Hash ("x", 4f, "looptype", iTween.LoopType.loop, "time", 2f));
		}
	}

	public void InitMMComplete (bool bresult)
	{
		Debug.Log ("init " + bresult);
		if (bresult) {
			string today = DateTime.Now.ToString ("yyyyMMdd");
			string giftDate = PlayerPrefs.GetString ("WolfBigGiftDate", string.Empty);
			// Only the first successful init of a day creates the pack, switches buttons to layer
			// 2 and stores today's date with the flag reset to 0.
			if (today != giftDate) {
				bCreateGift = 1;
				CreateGiftPack ();
				GameObject storeMan = GameObject.Find ("StoreMan");
				if (storeMan != null) {
					ManageStore manageStore = storeMan.GetComponent<ManageStore> ();
					manageStore.SetButLay (2);
				}
				PlayerPrefs.SetString ("WolfBigGiftDate", today);
				PlayerPrefs.SetInt ("BigGiftGet", 0);
			}
		} else {
			// A failed init sets the flag to 1, so the gift button is hidden.
			PlayerPrefs.SetInt ("BigGiftGet", 1);
			iTween.MoveTo (Soundbut, iTween.Hash ("x", 0f, "time", 1f, "easetype", iTween.EaseType.linear));
			GiftBut.SetActive (false);
		}
	}

	public void CreateGiftPack ()
	{
		GameObject pack = Instantiate (GiftPack) as GameObject;
		pack.transform.name = "GiftPack";
	}

	public void DisplayButton (bool bUse)
	{
	}

	// Update is called once per frame
	void Update ()
	{
	}

	void OnDestroy ()
	{
		MMScript.On_JifeiInit -= new MMScript.OnInitFinish (InitMMComplete);
		MMScript.On_BuyFinish -= new MMScript.OnBuyFinish (BuyFinish);
	}
}
