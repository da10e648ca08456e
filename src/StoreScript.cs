/*
 * Shows the shield and thunder totals from StoreMan's ManageStore, refreshed every frame, and
 * forwards buy requests to it; StoreMan must already exist when Start runs.
 */
using UnityEngine;

public class StoreScript : MonoBehaviour
{
	public ManageStore MStore;
	public TextMesh SheldTxt;
	public TextMesh ThunderTxt;
	public TextMesh LevelSheldTxt;
	public TextMesh LevelThunderTxt;
	private Vector3 SheldTxtPos;
	private Vector3 ThundTxtPos;

	// Use this for initialization
	void Start ()
	{
		MStore = GameObject.Find ("StoreMan").GetComponent<ManageStore> ();
		SheldTxtPos = SheldTxt.gameObject.transform.position;
		ThundTxtPos = ThunderTxt.gameObject.transform.position;
		UpdateTxtContent ();
	}

	void UpdateTxtContent ()
	{
		// Adding the empty string turns the counts into text.
		LevelSheldTxt.text = string.Empty + MStore.GetTotalSheldCount ();
		LevelThunderTxt.text = string.Empty + MStore.GetTotalThunderCount ();
	}

	// Update is called once per frame
	void Update ()
	{
		UpdateTxtContent ();
	}

	public void DealBuySheld ()
	{
	}

	/// <summary>
	/// Type 1 buys a shield and 2 a thunder; any other value is ignored.
	/// </summary>
	public void DealBuy (int type)
	{
		if (type == 1) {
			MStore.BuySheld ();
		} else if (type == 2) {
			MStore.BuyThunder ();
		}
	}

	public void CancelBuy ()
	{
	}

	public void DealBuyThunder ()
	{
	}

	public void DealErrback ()
	{
	}
}
