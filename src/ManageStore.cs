/*
 * Holds the player's gold, shield and thunder counts and turns finished purchases into items.
 * Start loads shields and thunder from PlayerPrefs, subscribes BuyFinish to the static
 * MMScript.On_BuyFinish event and keeps the object across scene loads; OnDestroy unsubscribes.
 * Update looks for an MMScript on a "Billing" object until one is found, and the Buy methods
 * forward to it when it is present. Gold lives only in memory; the other two counts are written
 * back by SaveData.
 */
using UnityEngine;

public class ManageStore : MonoBehaviour {
	
	int GoldCount;
	int SheldCount;
	int ThunderCount;
	private MMScript Mms;
	private int ButLayer = 1;
	
	void Start () {
		ButLayer = 1;
		GoldCount = 0;
		// The event is static, so the handler must be removed in OnDestroy or it would stay
		// attached after this object is destroyed.
		MMScript.On_BuyFinish += BuyFinish;
		StartStore();
		DontDestroyOnLoad(gameObject);
	}
	
	public void SetButLay(int iLayer)
	{
		ButLayer = iLayer;	
	}
	
	public int GetButLay()
	{
		return ButLayer;	
	}
	
	void OnDestroy()
	{
		MMScript.On_BuyFinish -= BuyFinish;
	}
	
	void Update () {
		if(Mms == null)
		{
			GameObject BillingObj=GameObject.Find("Billing");
			if(BillingObj!=null)
			Mms=(MMScript)BillingObj.GetComponent(typeof(MMScript));	
		}
	}
	
	public void BuyFinish(bool bResult,int itype)
	{
		
		// A failed purchase changes nothing, and type 4 or an unknown type grants nothing. Types 1
		// and 6 to 10 also set BigGiftGet to 1.
		if(bResult)
		{
		switch(itype)
		{
		case 1:
			PlayerPrefs.SetInt("BigGiftGet",1);
			SheldCount++;
			ThunderCount++;
			SaveData();
			break;
		case 2:
			SheldCount += 5;
			SaveData();
			break;
		case 3:
			ThunderCount += 3;
			SaveData();
			break;
		case 4:
			break;	
		case 5:
			SheldCount += 6;
			ThunderCount += 6;
			SaveData();
			break;
		case 6:
			PlayerPrefs.SetInt("BigGiftGet",1);
			SheldCount += 8;
			ThunderCount += 8;
			SaveData();
			break;
		case 7:
			PlayerPrefs.SetInt("BigGiftGet",1);
			SheldCount += 12;
			ThunderCount += 12;
			SaveData();
			break;
		case 8:
			PlayerPrefs.SetInt("BigGiftGet",1);
			SheldCount += 16;
			ThunderCount += 16;
			SaveData();
			break;
		case 9:
			PlayerPrefs.SetInt("BigGiftGet",1);
			SheldCount += 25;
			ThunderCount += 25;
			SaveData();
			break;
		case 10:
			PlayerPrefs.SetInt("BigGiftGet",1);
			SheldCount++;
			SaveData();
			break;
		default:
			break;
		
		}
		}
	}
	
	public void AddGold()
	{
		GoldCount++;
	}
	
	public void SetGoldCount(int	count)
	{
		GoldCount = count;
	}
	
	public int GetGoldCount()
	{
		return GoldCount;
	}
	
	public int GetTotalSheldCount()
	{
		return SheldCount;
	}
	
	public int GetTotalThunderCount()
	{
		return ThunderCount;
	}
	
	public bool UseSheld()
	{		
		// Example: with 1 shield, the count drops to 0 and true is returned; with 0, it drops to
		// -1, is reset to 0 and false is returned. The change is stored only when SaveData runs.
		SheldCount--;
		if(SheldCount >=0)
			return true;
		else
		{
			SheldCount = 0;
			return false;
		}	
	}
	
	public bool UseThunder()
	{
		ThunderCount--;
		if(ThunderCount >= 0)
			return true;
		else
		{
			ThunderCount = 0;
			return false;
		}
	}
	
	public bool BuySheld()
	{
		if(Mms != null)
			Mms.BuySheld();
		
		// Returns true even without billing; the outcome arrives later through BuyFinish.
		return true;
	}
	
	public bool BuyThunder()
	{
		if(Mms != null )
			Mms.BuyThunder();
		
		return true;
	}
	
	public bool BuyBigGift()
	{
		if(Mms != null )
			Mms.BuyBigGift(RandomGift.whichGift);
		
		return true;
	}
	
	public bool BuyOneLife()
	{
		if(Mms != null )
			Mms.BuyOneLife();
		
		return true;
	}
	
	public bool BuyLargeLife()
	{
		if(Mms != null)
			Mms.BuyLargeLife();
		
		return true;
	}
	
	public void StartStore()
	{
		// On a first run the player starts with one of each.
		SheldCount = PlayerPrefs.GetInt("Wolf_Sheld",1);
		ThunderCount = PlayerPrefs.GetInt("Wolf_Thunder",1);
	}
	
	public void GameOVer()
	{
		SaveData();
	}
	
	public void SaveData()
	{
		PlayerPrefs.SetInt("Wolf_Sheld",SheldCount);
		PlayerPrefs.SetInt("Wolf_Thunder",ThunderCount);
	}
}
