/*
 * Exercises the store screen, MMScript billing calls and the gift pack from the main menu. Results
 * are read from PlayerPrefs keys, TextMesh labels, sprite names and the "billing" lines captured
 * in Play.Output. The tests expect purchases to report failure unless Activity.PayNext is set, so
 * they set it just before the buy meant to succeed.
 */
using System;
using UnityEngine;
using Xunit;

// The store, the billing bridge and the gift pack.
public class ShopTests
{
	static MMScript Billing { get { return Play.Get<MMScript> ("Billing"); } }

	[Fact]
	public void StoreStartsWithOneOfEachShowsCountsLiveAndGrantsOnlyPaidBuys ()
	{
		Play.Start ("MainMenu");
		// While the gift pack is open, the buy button must not reach billing. Both counts start at
		// 1.
		Play.Run ("wait 1.2", "tap s_ButBuy1");
		Assert.DoesNotContain ("billing", Play.Output.ToString ());
		Assert.Equal ("1", Play.Get<TextMesh> ("LevelSheldTxt").text);
		Assert.Equal ("1", Play.Get<TextMesh> ("LevelThunderTxt").text);
		// After the pack is closed the buy prints billing 002, but unpaid it leaves the shield
		// count at 1.
		Play.Run ("tap GiftExitBut", "tap s_ButBuy1", "wait 0.04");
		Assert.Contains ("billing 002", Play.Output.ToString ());
		Assert.Equal ("1", Play.Get<TextMesh> ("LevelSheldTxt").text);
		// With PayNext set, the thunder buy succeeds. Its 3 thunders on top of the starting 1 make
		// Wolf_Thunder 4.
		Activity.PayNext = true;
		Play.Run ("tap s_ButBuy2", "wait 0.04");
		Assert.Contains ("billing 003", Play.Output.ToString ());
		Assert.Equal (4, PlayerPrefs.GetInt ("Wolf_Thunder"));
		Assert.Equal ("" + Play.Store.GetTotalThunderCount (), Play.Get<TextMesh> ("LevelThunderTxt").text);
		Play.Run ("tap HelpBut", "wait 0.1");
		Assert.Equal ("HelpHint", Application.loadedLevelName);
		Application.LoadLevel ("MainMenu");
		// Starting a run from the menu leaves no ManStore object.
		Play.Run ("wait 1.2", "tap s_ButGo", "wait 0.5");
		Assert.Equal ("gameplay", Application.loadedLevelName);
		Assert.Null (Play.Find ("ManStore"));
	}

	[Fact]
	public void EachPurchaseTypeGrantsItsAmountsAndStockNeverGoesBelowZero ()
	{
		Play.ToGameplay ();
		ManageStore store = Play.Store;
		// Each row is purchase type, shields granted and thunders granted; for example, type 5
		// adds 6 of each. BigGiftGet is reset every pass and must become 1 only for type 1 and for
		// types 6 and above.
		int[,] grants = { { 1, 1, 1 }, { 2, 5, 0 }, { 3, 0, 3 }, { 4, 0, 0 }, { 5, 6, 6 }, { 6, 8, 8 }, { 7, 12, 12 }, { 8, 16, 16 }, { 9, 25, 25 }, { 10, 1, 0 } };
		for (int i = 0; i < grants.GetLength (0); i++) {
			PlayerPrefs.SetInt ("BigGiftGet", 0);
			int shields = store.GetTotalSheldCount (), thunders = store.GetTotalThunderCount ();
			store.BuyFinish (true, grants [i, 0]);
			Assert.Equal (shields + grants [i, 1], store.GetTotalSheldCount ());
			Assert.Equal (thunders + grants [i, 2], store.GetTotalThunderCount ());
			Assert.Equal (grants [i, 0] == 1 || grants [i, 0] >= 6 ? 1 : 0, PlayerPrefs.GetInt ("BigGiftGet"));
		}
		int before = store.GetTotalSheldCount ();
		// A failed result grants nothing.
		store.BuyFinish (false, 2);
		Assert.Equal (before, store.GetTotalSheldCount ());

		// After StartStore, UseSheld returns true until the stock is spent and then false, leaving
		// exactly 0.
		store.StartStore ();
		while (store.UseSheld ()) {
		}
		Assert.False (store.UseSheld ());
		Assert.Equal (0, store.GetTotalSheldCount ());
	}

	[Fact]
	public void EachPurchaseAsksForItsProductAndTheResultRaisesBuyFinishWithItsType ()
	{
		Play.Start ("MainMenu");
		Play.Run ("wait 0.1");
		// bInitState is expected to be 2 after 0.1 s in the menu.
		Assert.Equal (2, Billing.bInitState);
		var seen = new System.Collections.Generic.List<string> ();
		MMScript.OnBuyFinish record = (ok, type) => seen.Add (ok + " " + type);
		MMScript.On_BuyFinish += record;
		string[] ids = { "001", "006", "007", "008", "009", "010" };
		// Gifts 1 to 6 print the ids in this order and report types 1 and 6 to 10. None is paid,
		// so each raises False.
		for (int gift = 1; gift <= 6; gift++) {
			Billing.BuyBigGift (gift);
			Assert.EndsWith ("billing " + ids [gift - 1], Play.Output.ToString ().Trim ());
			Play.Run ("wait 0.04");
		}
		Action[] buys = { Billing.BuySheld, Billing.BuyThunder, Billing.BuyOneLife, Billing.BuyLargeLife };
		// The four single buys print 002 to 005. Only the last one has PayNext set, which gives
		// "True 5".
		for (int i = 0; i < buys.Length; i++) {
			Activity.PayNext = i == 3;
			buys [i] ();
			Assert.EndsWith ("billing 00" + (i + 2), Play.Output.ToString ().Trim ());
			Play.Run ("wait 0.04");
		}
		MMScript.On_BuyFinish -= record;
		Assert.Equal (new[] { "False 1", "False 6", "False 7", "False 8", "False 9", "False 10", "False 2", "False 3", "False 4", "True 5" }, seen);

		seen.Clear ();
		MMScript.On_BuyFinish += record;
		// Result takes the text after '|': 1 reports success and 0 reports failure, both with type
		// 5, as after the last buy above.
		Billing.Result ("x|1");
		Billing.Result ("x|0");
		MMScript.On_BuyFinish -= record;
		Assert.Equal (new[] { "True 5", "False 5" }, seen);
	}

	[Fact]
	public void GiftPackShowsARandomGiftOfAllSixAndGetBuysThatGift ()
	{
		// offered is indexed 1 to 6. Together, 40 seeds must draw every gift, and each drawn
		// gift's sprites must match its count and price.
		bool[] offered = new bool[7];
		string[] counts = { "1y", "8y", "12y", "16y", "25y", "1y" };
		string[] prices = { "2", "8", "10", "15", "20", "0.1" };
		for (int i = 0; i < 40; i++) {
			Play.Start ("MainMenu");
			UnityEngine.Random.seed = i;
			Play.Run ("wait 0.1");
			int gift = RandomGift.whichGift;
			offered [gift] = true;
			Assert.Equal (counts [gift - 1], Play.Sprite ("shieldCount"));
			Assert.Equal (counts [gift - 1], Play.Sprite ("thunderCount"));
			Assert.Equal (prices [gift - 1], Play.Sprite ("costRMB"));
			// The mask appears only for gift 6.
			Assert.Equal (gift == 6, Play.Find ("mask") != null);
		}
		Assert.All (new[] { 1, 2, 3, 4, 5, 6 }, g => Assert.True (offered [g], "gift " + g));

		Play.Start ("MainMenu");
		// Get closes the pack and sets the store layer to 1. The unpaid buy leaves BigGiftGet at
		// 0.
		Play.Run ("wait 0.1", "tap GiftGetBut", "wait 0.04");
		Assert.Null (Play.Find ("GiftPack"));
		Assert.Equal (1, Play.Store.GetButLay ());
		Assert.Contains ("billing ", Play.Output.ToString ());
		Assert.Equal (0, PlayerPrefs.GetInt ("BigGiftGet"));

		Play.Start ("MainMenu");
		Activity.PayNext = true;
		// A paid Get sets BigGiftGet and moves the sound button to x 0. In the run that follows,
		// neither the GiftBut object nor Player.GiftBut exists.
		Play.Run ("wait 0.1", "tap GiftGetBut", "wait 0.4");
		Assert.Equal (1, PlayerPrefs.GetInt ("BigGiftGet"));
		Assert.Equal (0f, Play.Find ("SoundBut").transform.position.x, 1);
		Play.Run ("tap PlayBut", "wait 0.1", "tap HelpStart", "wait 0.1");
		Assert.Null (Play.Find ("GiftBut"));
		Assert.Null (Play.Player.GiftBut);
	}
}
