/*
 * Shows one of two result panels and switches the gold displays. StarFuho adds one to a count
 * stored in PlayerPrefs, so the count carries over between sessions. When the count is a multiple
 * of six it shows FuhoObj, and otherwise FuhoOneObj. Each panel gets a percent and a distance that
 * are derived from scoreDisplayer.score relative to FirstRec.
 */
using UnityEngine;
public class fuhuo : MonoBehaviour {
	public GameObject FuhoObj;
	public GameObject FuhoOneObj;
	public GameObject GoldDis;
	public GameObject TotalGold;
	public TextMesh TotalGoldTxt;
	private int iDiscount;
	private float FirstRec = 9038;
	private int DisFromFirst( float Dis )
	{
		// The cast drops the fraction and gives a negative number when Dis is above FirstRec; a
		// Dis of 9000 gives 38.
		return (int)(FirstRec - Dis);
	}
	private float WinPerUser(float Dis)
	{
		// A Dis of 4519 gives 4519/9038*100 = 50.
		return Dis/FirstRec*100;
	}
	// Use this for initialization
	void Start () {
		// Defaults to -1, so the first StarFuho raises it to 0, which is divisible by 6; after
		// that FuhoObj shows at counts 6, 12 and so on.
		iDiscount = PlayerPrefs.GetInt("WolfDisplayCount",-1);
		FuhoObj.SetActive(false);
		FuhoOneObj.SetActive(false);
		GoldDis.SetActive(true);
		TotalGold.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void EndAll()
	{
		FuhoObj.SetActive(false);
		FuhoOneObj.SetActive(false);
		TotalGold.SetActive(false);
		GoldDis.SetActive(false);
	}
	public void GoldDisDispear()
	{
		GoldDis.SetActive(false);
	}
	
	public void GoldDisDisplay()
	{
		GoldDis.SetActive(true);
	}
	
	public void StarFuho()
	{
		iDiscount ++;
		PlayerPrefs.SetInt("WolfDisplayCount",iDiscount);
		if( iDiscount % 6 == 0 )
		{
			FuhoObj.SetActive(true);
			TotalGold.SetActive(false);
			GoldDis.SetActive(false);
			FuhoOneObj.SetActive(false);
			
			// The panel needs children named "Percent" and "LeaveDis" that carry a TextMesh.
			TextMesh percent = (TextMesh)FuhoObj.transform.FindChild("Percent").gameObject.GetComponent(typeof(TextMesh));
			percent.text = (int)WinPerUser(scoreDisplayer.score ) +"%";
			
			TextMesh disFrom1st = (TextMesh)FuhoObj.transform.FindChild("LeaveDis").gameObject.GetComponent(typeof(TextMesh));
			disFrom1st.text = DisFromFirst(scoreDisplayer.score)+"";
		}
		else
		{
			FuhoObj.SetActive(false);
			TotalGold.SetActive(false);
			GoldDis.SetActive(false);
			FuhoOneObj.SetActive(true);
			
			TextMesh percent = (TextMesh)FuhoOneObj.transform.FindChild("Percent").gameObject.GetComponent(typeof(TextMesh));
			percent.text = (int)WinPerUser(scoreDisplayer.score ) +"%";
			
			TextMesh disFrom1st = (TextMesh)FuhoOneObj.transform.FindChild("LeaveDis").gameObject.GetComponent(typeof(TextMesh));
			disFrom1st.text = DisFromFirst(scoreDisplayer.score)+"";
		}
	}
	
	public void EndFuho()
	{
		FuhoObj.SetActive(false);
		FuhoOneObj.SetActive(false);
		TotalGold.SetActive(false);
		GoldDis.SetActive(true);
	}
	
	public void StarBuyLife()
	{
	}
	public void EndBuyLife()
	{
	}
	public void StartError()
	{
		
	}
	public void EndError()
	{
		
	}
}
