/*
 * Starts the MainMenu and samples scenes through Play.Start and checks what taps, presses and keys
 * do: the buttons sliding in, the daily gift pack, scene changes, phone calls reported in
 * Play.Output, and sound state. The gift pack opens over the menu at start, so Menu waits 1.2 s
 * and closes it before pressing other buttons. While the pack is open, Play.Store.GetButLay
 * returns 2 and the menu buttons do not answer.
 */
using System;
using UnityEngine;
using Xunit;

public class MenuTests
{
	static void Menu ()
	{
		Play.Start ("MainMenu");
		Play.Run ("wait 1.2", "tap GiftExitBut");
	}

	[Fact]
	public void MenuSlidesInButtonsKeepsStoreAndBillingAndOpensTheGiftOncePerDay ()
	{
		// At 0.1 s the buttons are still off screen to the left and the gift pack is open on layer
		// 2. By 1.3 s PlayBut has reached x 0 and today's date is saved in yyyyMMdd form.
		Play.Start ("MainMenu");
		Play.Run ("wait 0.1");
		Assert.True (Play.Find ("PlayBut").transform.position.x < -100);
		Assert.NotNull (Play.Find ("GiftPack"));
		Assert.Equal (2, Play.Store.GetButLay ());
		Play.Run ("wait 1.2");
		Assert.Equal (0f, Play.Find ("PlayBut").transform.position.x, 1);
		Assert.Equal (DateTime.Now.ToString ("yyyyMMdd"), PlayerPrefs.GetString ("WolfBigGiftDate", ""));

		// Back in MainMenu after help, StoreMan and Billing exist once each and the pack does not
		// open again the same day. The layer is 1, and GiftBut sits near x 100 under an iTween.
		Play.Run ("tap GiftExitBut", "tap HelpBut", "wait 0.1", "tap HelpReturn", "wait 3.3");
		Assert.Equal ("MainMenu", Application.loadedLevelName);
		Assert.Equal (1, Play.Count ("StoreMan"));
		Assert.Equal (1, Play.Count ("Billing"));
		Assert.Null (Play.Find ("GiftPack"));
		Assert.Equal (1, Play.Store.GetButLay ());
		Assert.InRange (Play.Find ("GiftBut").transform.position.x, 96f, 104f);
		Assert.NotNull (Play.Find ("GiftBut").GetComponent<iTween> ());
	}

	[Fact]
	public void GiftButtonHidesAndSoundButtonReturnsOnceTheBigGiftWasHad ()
	{
		Play.Start ("MainMenu");
		// Today's date and BigGiftGet 1 are stored before MainMenu is loaded again. That load
		// hides GiftBut and moves SoundBut to x 0.
		PlayerPrefs.SetString ("WolfBigGiftDate", DateTime.Now.ToString ("yyyyMMdd"));
		PlayerPrefs.SetInt ("BigGiftGet", 1);
		Play.Run ("wait 0.5");
		Application.LoadLevel ("MainMenu");
		Play.Run ("wait 1.2");
		Assert.Null (Play.Find ("GiftBut"));
		Assert.Null (Play.Find ("GiftPack"));
		Assert.Equal (0f, Play.Find ("SoundBut").transform.position.x, 1);
	}

	[Fact]
	public void PlayOpensHelpTheFirstTimeThenTheRun ()
	{
		Menu ();
		// The first Play goes to helpsce, and HelpStart then goes to gameplay. After that, Play
		// loads gameplay straight away.
		Play.Run ("tap PlayBut", "wait 0.1");
		Assert.Equal ("helpsce", Application.loadedLevelName);
		Play.Run ("tap HelpStart", "wait 0.1");
		Assert.Equal ("gameplay", Application.loadedLevelName);
		Application.LoadLevel ("MainMenu");
		Play.Run ("wait 1.2", "tap PlayBut", "wait 0.1");
		Assert.Equal ("gameplay", Application.loadedLevelName);
	}

	[Fact]
	public void PressShowsThePressedSpriteAndOnlyTheCurrentLayerAnswers ()
	{
		Play.Start ("MainMenu");
		// With the pack open, PlayBut keeps its up sprite and its release loads nothing.
		Play.Run ("wait 1.2", "down PlayBut");
		Assert.Equal ("PlayBut_up", Play.Sprite ("PlayBut"));
		Play.Run ("up PlayBut", "wait 0.1");
		Assert.Equal ("MainMenu", Application.loadedLevelName);

		Play.Run ("tap GiftExitBut", "down PlayBut");
		Assert.Equal ("PlayBut_down", Play.Sprite ("PlayBut"));
		// Moving off the button before the release restores the up sprite and cancels the press.
		Play.Run ("move 5 5", "up 5 5", "wait 0.1");
		Assert.Equal ("PlayBut_up", Play.Sprite ("PlayBut"));
		Assert.Equal ("MainMenu", Application.loadedLevelName);
	}

	[Theory]
	[InlineData ("HelpBut", "HelpHint", "HelpReturn")]
	[InlineData ("AboutBut", "ZheRen", "ZheButExit")]
	public void InfoPagesOpenAndReturnToTheStart (string button, string scene, string back)
	{
		Menu ();
		Play.Run ("tap " + button, "wait 0.1");
		// Both info pages return to logo, not to MainMenu.
		Assert.Equal (scene, Application.loadedLevelName);
		Play.Run ("tap " + back, "wait 0.1");
		Assert.Equal ("logo", Application.loadedLevelName);
	}

	[Fact]
	public void PhoneButtonsCallTheActivityAndExitEndsTheRun ()
	{
		Menu ();
		Play.Run ("tap MoreBut", "tap ShareBut", "tap ScoreBut", "tap SubmitBut", "tap ExitBut");
		Assert.Contains ("more games", Play.Output.ToString ());
		Assert.Contains ("share app", Play.Output.ToString ());
		Assert.Contains ("show leaderboard", Play.Output.ToString ());
		// With no run played, the score submitted is 0.
		Assert.Contains ("submit score 0", Play.Output.ToString ());
		Assert.Contains ("phone: exit", Play.Output.ToString ());
		Assert.True (Engine.Quit);
	}

	[Fact]
	public void GiftButtonOpensAPackOverTheMenuWhoseGetBuysTheShownGift ()
	{
		Menu ();
		// AboutBut is tapped while the pack is open and has no effect.
		Play.Run ("tap GiftBut", "tap AboutBut", "wait 0.1");
		Assert.NotNull (Play.Find ("GiftPack"));
		Assert.Equal ("MainMenu", Application.loadedLevelName);
		Play.Run ("tap GiftExitBut");
		Assert.Null (Play.Find ("GiftPack"));
		Assert.Equal (1, Play.Store.GetButLay ());
		// Pressing GiftGetBut and releasing elsewhere, at (240, 100), buys nothing.
		Play.Run ("tap GiftBut", "down GiftGetBut", "up 240 100");
		Assert.NotNull (Play.Find ("GiftPack"));
		Assert.DoesNotContain ("billing", Play.Output.ToString ());
		Play.Run ("tap GiftGetBut", "wait 0.04");
		int gift = RandomGift.whichGift;
		// The billing code depends on the gift shown: gift 1 gives 001, and any other gift adds 4,
		// so gift 2 gives 006, padded to three digits.
		Assert.EndsWith ("billing " + (gift == 1 ? 1 : gift + 4).ToString ("000"), Play.Output.ToString ().Trim ());
		Assert.Null (Play.Find ("GiftPack"));
	}

	[Fact]
	public void SimpleMenuActsByTheNameOfTheColliderHit ()
	{
		Play.Start ("samples");
		// In samples the collider's name picks the action: more opens a page, and play shows the
		// loading texture on press and loads gameplay after the release.
		Play.Run ("tap more");
		Assert.Contains ("open url http://games.example/more", Play.Output.ToString ());
		Play.Run ("down play");
		Assert.Equal ("loading", Play.Find ("play").renderer.sharedMaterial.mainTexture.name);
		Play.Run ("up play", "wait 0.5", "key Space");
		Assert.Equal ("gameplay", Application.loadedLevelName);
		Assert.False (Play.Player.isLeft);

		// Exit and Escape each quit, and each one is checked from a fresh start of samples.
		Play.Start ("samples");
		Play.Run ("tap exit");
		Assert.True (Engine.Quit);
		Play.Start ("samples");
		Play.Run ("key Escape");
		Assert.True (Engine.Quit);
	}

	[Fact]
	public void SoundButtonTogglesSoundMusicAndSprite ()
	{
		Menu ();
		AudioSource music = Play.Get<AudioSource> ("music");
		Assert.True (staticSpeed.bSound);
		Assert.True (music.isPlaying);
		// Each tap flips staticSpeed.bSound, stops or restarts the music, and swaps the sprite.
		Play.Run ("tap SoundBut");
		Assert.False (staticSpeed.bSound);
		Assert.False (music.isPlaying);
		Assert.Equal ("Sound_off", Play.Sprite ("SoundBut"));
		Play.Run ("tap SoundBut");
		Assert.True (staticSpeed.bSound);
		Assert.True (music.isPlaying);
		Assert.Equal ("Sound_on", Play.Sprite ("SoundBut"));
	}

	[Fact]
	public void PhoneMusicSettingIsAppliedAtStartAndNoSoundHidesItsChildren ()
	{
		// MUSIC_OFF=1 passed at start leaves sound off before any tap.
		Play.Start ("MainMenu", "MUSIC_OFF=1");
		Play.Run ("wait 0.2");
		Assert.False (staticSpeed.bSound);
		Assert.False (Play.Get<AudioSource> ("music").isPlaying);
		Assert.Equal ("Sound_off", Play.Sprite ("SoundBut"));

		Play.Start ("samples");
		Play.Run ("wait 0.1");
		Assert.NotNull (Play.Find ("noSound"));
		Assert.Null (Play.Find ("soundOnSign"));
		Assert.Null (Play.Find ("soundOffSign"));
	}
}
