/*
 * Plays short runs in the gameplay scene and checks pause, death, the revive offer, the game-over
 * menu and the rate prompt. Run enters gameplay with spawning stopped and allows 3 s before any
 * check. Die meets a tree and waits 2.1 s, the time the revive panel takes to appear.
 * Play.Store.GetButLay reports the active input layer: 1 in play, and 3 behind the pause menu or a
 * revive panel.
 */
using UnityEngine;
using Xunit;

// Pause, death and revive, game over, the rate prompt.
public class OverTests
{
	static void Run ()
	{
		Play.ToGameplay ();
		Play.StopSpawner ();
		Play.Run ("wait 3");
	}

	static void Die ()
	{
		Play.Hit (Play.Get<GameController> ("GameController").treeobjects [0]);
		Play.Run ("wait 2.1");
	}

	[Fact]
	public void PauseMenuStopsTheWorldAndResumesWithTheSavedSpeed ()
	{
		Run ();
		float speed = staticSpeed.scrollingSpeed.y;
		// Pausing stops scrolling, plays pauseIn, hides GiftBut and moves input to layer 3. While
		// paused the score stays put and Space leaves isLeft true.
		Play.Run ("tap PPauseBut");
		Assert.NotNull (Play.Find ("PauseMenu"));
		Assert.Equal ("pauseIn", Play.Find ("PauseMenu").animation.playing);
		Assert.Null (Play.Find ("GiftBut"));
		Assert.Equal (3, Play.Store.GetButLay ());
		Assert.Equal (0f, staticSpeed.scrollingSpeed.y);
		float score = scoreDisplayer.score;
		Play.Run ("wait 1", "key Space");
		Assert.Equal (score, scoreDisplayer.score);
		Assert.True (Play.Player.isLeft);
		// Resume returns input to layer 1 and restores the saved speed to one decimal.
		Play.Run ("tap PResumeBut");
		Assert.Null (Play.Find ("PauseMenu"));
		Assert.Equal (1, Play.Store.GetButLay ());
		Assert.Equal (speed, staticSpeed.scrollingSpeed.y, 1);

		// Replay reloads gameplay from the start, so timeSinceLevelLoad is below 0.2 s. Menu goes
		// to logo.
		Play.Run ("tap PPauseBut", "tap PReplayBut", "wait 0.1");
		Assert.Equal ("gameplay", Application.loadedLevelName);
		Assert.True (Time.timeSinceLevelLoad < 0.2f);
		Play.Run ("tap PPauseBut", "tap PMenuBut", "wait 0.1");
		Assert.Equal ("logo", Application.loadedLevelName);
	}

	[Fact]
	public void GiftButtonInTheRunPausesAndOpensThePack ()
	{
		Run ();
		GameObject gift = Play.Find ("GiftBut");
		// The tween is stopped at its start point, rest. The button is pressed while 4 units right
		// of rest and released at that same screen point after being put back, and the pack still
		// opens.
		Vector3 rest = Play.Field<Vector3> (gift.GetComponent<iTween> (), "from");
		iTween.Stop (gift);
		gift.transform.position = rest + new Vector3 (4, 0, 0);
		Vector3 press = Engine.Locate ("GiftBut").Value;
		Play.Run ("down GiftBut");
		gift.transform.position = rest;
		Play.Run ("up " + (int)press.x + " " + (int)press.y);
		Assert.NotNull (Play.Find ("GiftPack"));
		Assert.NotNull (Play.Find ("PauseMenu"));
		Assert.Equal (2, Play.Store.GetButLay ());
		// The tap at (240, 400) buys nothing, and closing the pack returns input to the pause
		// layer 3.
		Play.Run ("tap 240 400", "tap GiftExitButSce", "wait 0.04");
		Assert.Null (Play.Find ("GiftPack"));
		Assert.Equal (3, Play.Store.GetButLay ());
		Assert.DoesNotContain ("billing", Play.Output.ToString ());
	}

	[Fact]
	public void DeathFallsThenOffersTheReviveAndCancelEndsTheGame ()
	{
		Run ();
		scoreDisplayer.score = 4519;
		Vector3 at = Play.Find ("player").transform.position;
		Play.Hit (Play.Get<GameController> ("GameController").treeobjects [0]);
		// At 1 s the player is dead and has moved, but the panel only appears at 2.1 s. It then
		// shows 50% and the score 4519 in LeaveDis.
		Play.Run ("wait 1");
		Assert.Equal (0, player.health);
		Assert.NotEqual (at, Play.Find ("player").transform.position);
		Assert.Null (Play.Find ("FuhoPanel"));
		Play.Run ("wait 1.1");
		Assert.Equal ("50%", Play.Get<TextMesh> ("Percent").text);
		Assert.Equal ("4519", Play.Get<TextMesh> ("LeaveDis").text);
		Assert.NotNull (Play.Find ("FuhoPanel"));
		Assert.Equal (3, Play.Store.GetButLay ());
		// Declining brings up the play-again menu and asks for an ad at 3.
		Play.Run ("tap Fu_CancelBuy");
		Assert.NotNull (Play.Find ("playAgainMenu(Clone)"));
		Assert.Null (Play.Find ("FuhoPanel"));
		Assert.Contains ("show ad at 3", Play.Output.ToString ());
	}

	[Fact]
	public void EverySixthReviveOfferIsTheLargePanelAndAnUnpaidLifeEndsTheGame ()
	{
		Run ();
		// With the stored count at 4, the next offer is the large panel. The offer after that
		// shows the regular panel and leaves the count at 6.
		PlayerPrefs.SetInt ("WolfDisplayCount", 4);
		Application.LoadLevel ("gameplay");
		Play.Run ("wait 3.1");
		Die ();
		Assert.NotNull (Play.Find ("FuhoOnePanel"));
		Assert.Null (Play.Find ("FuhoPanel"));
		// Without PayNext, billing 004 grants no life and the play-again menu appears.
		Play.Run ("tap Fu_BuyButOne", "wait 0.04");
		Assert.Contains ("billing 004", Play.Output.ToString ());
		Assert.NotNull (Play.Find ("playAgainMenu(Clone)"));

		Application.LoadLevel ("gameplay");
		Play.Run ("wait 3.1");
		Die ();
		Assert.NotNull (Play.Find ("FuhoPanel"));
		Assert.Equal (6, PlayerPrefs.GetInt ("WolfDisplayCount"));
	}

	[Fact]
	public void PaidReviveResumesWithTheSavedStateAndTheLargeOneGrantsTheBirdPower ()
	{
		Run ();
		float speed = staticSpeed.scrollingSpeed.y;
		Vector3 at = Play.Find ("player").transform.position;
		Play.Hit (Play.Get<GameController> ("GameController").treeobjects [0]);
		Play.Run ("wait 0.5");
		// The second tree comes 0.5 s into the fall, and 0.5 + 1.6 s gives the same 2.1 s wait for
		// the panel.
		Play.Hit (Play.Get<GameController> ("GameController").treeobjects [0]);
		Play.Run ("wait 1.6");
		Activity.PayNext = true;
		Play.Run ("tap Fu_BuyButLarge", "wait 0.04");
		Assert.Contains ("billing 005", Play.Output.ToString ());
		// The paid large revive brings health back to 1 and restores the position and speed from
		// before the death. It also starts a power: powerCount 2, double timeScale and
		// powerAnimation1.
		Assert.Equal (1, player.health);
		Assert.Equal (at, Play.Find ("player").transform.position);
		Assert.True (Play.Find ("player").renderer.enabled);
		Assert.Null (Play.Find ("FuhoPanel"));
		Assert.Equal (speed, staticSpeed.scrollingSpeed.y, 1);
		Assert.Equal (2, Play.Player.powerCount);
		Assert.Equal (2f, Time.timeScale);
		Assert.Equal ("powerAnimation1", Play.Player.animation.playing);
		Assert.Null (Play.Find ("playAgainMenu(Clone)"));
	}

	[Fact]
	public void GameOverShowsTheScoresSavesBestAndStockAndItsButtonsWork ()
	{
		Run ();
		// Gold and a shield from stock are used before dying, so the saved Wolf_Sheld stock is 0.
		Play.Hit (Play.Get<GameController> ("GameController").GoldType [0]);
		Play.Run ("tap ShildBut");
		Play.Hit (Play.Get<GameController> ("GameController").treeobjects [0]);
		Play.Run ("wait 0.04");
		Die ();
		// The score 120.6 is shown truncated as 120, while the score saved for highScores is
		// rounded to 121. Best and total both read 150.
		scoreDisplayer.score = 120.6f;
		Play.Run ("tap Fu_CancelBuy", "wait 0.04");
		Assert.Equal ("150", Play.Get<TextMesh> ("bestScore").text);
		Assert.Equal ("120", Play.Get<TextMesh> ("currentScore").text);
		Assert.Equal ("3", Play.Get<TextMesh> ("gold").text);
		Assert.Equal ("150", Play.Get<TextMesh> ("total").text);
		Assert.Equal (150, PlayerPrefs.GetInt ("gameplaybestScore"));
		Assert.Equal (0, PlayerPrefs.GetInt ("Wolf_Sheld"));

		Play.Run ("tap leader", "wait 0.1");
		Assert.Equal ("highScores", Application.loadedLevelName);
		Assert.Equal (150f, PlayerPrefs.GetFloat ("bestScore"));
		Assert.Equal (121f, PlayerPrefs.GetFloat ("score"));

		// A later, lower-scoring run keeps best at 150 while total changes.
		Application.LoadLevel ("gameplay");
		Play.Run ("wait 0.1");
		Play.StopSpawner ();
		Play.Run ("wait 3");
		Die ();
		Play.Run ("tap Fu_CancelBuy", "wait 0.04");
		Assert.Equal ("150", Play.Get<TextMesh> ("bestScore").text);
		Assert.NotEqual ("150", Play.Get<TextMesh> ("total").text);
		// AgainBut reloads gameplay with no game-over menu left over.
		Play.Run ("tap AgainBut", "wait 0.1");
		Assert.Equal ("gameplay", Application.loadedLevelName);
		Assert.Null (Play.Find ("playAgainMenu(Clone)"));
		Play.StopSpawner ();
		Play.Run ("wait 3");
		Die ();
		Play.Run ("tap Fu_CancelBuy", "tap MenuBut", "wait 0.1");
		Assert.Equal ("logo", Application.loadedLevelName);
	}

	[Fact]
	public void RatePromptYesRatesAndGoesToTheMenuNoGoesAtOnce ()
	{
		Run ();
		Die ();
		Play.Run ("tap Fu_CancelBuy");
		// DisplayRate replaces the game-over menu with RatePanel. Yes saves aventbrate and brate
		// as 1, asks the phone for the rate dialog, and moves to logo about 1 s later.
		Play.Player.DisplayRate ();
		Play.Run ("wait 0.04");
		Assert.Null (Play.Find ("playAgainMenu(Clone)"));
		Assert.NotNull (Play.Find ("RatePanel"));
		Play.Run ("tap yesbutton");
		Assert.Equal (1, PlayerPrefs.GetInt ("aventbrate"));
		Assert.Equal (1, staticSpeed.brate);
		Assert.Contains ("rate dialog", Play.Output.ToString ());
		Assert.Equal ("gameplay", Application.loadedLevelName);
		Play.Run ("wait 1.1");
		Assert.Equal ("logo", Application.loadedLevelName);

		Run ();
		Die ();
		Play.Run ("tap Fu_CancelBuy");
		Play.Player.DisplayRate ();
		Play.Run ("wait 0.04");
		// RedisplayOver brings back the game-over menu, and no then goes to logo at once.
		Play.Player.RedisplayOver ();
		Play.Run ("wait 0.04");
		Assert.NotNull (Play.Find ("playAgainMenu(Clone)"));
		Assert.Null (Play.Find ("RatePanel"));
		Play.Player.DisplayRate ();
		Play.Run ("tap nobutton", "wait 0.04");
		Assert.Equal ("logo", Application.loadedLevelName);
	}
}
