/*
 * Runs the menu, high-score and game-over scenes against a local web server from Play.Server. Its
 * files are set with Play.WebFile, and its address is passed in through the WWW_SERVER start
 * argument. Ads builds the ad XML with a chosen global display flag, Friends writes a friend file
 * that is handed over as FB_DATA, and GameOver plays from login to the game-over screen. Checks
 * read the resulting objects, PlayerPrefs, cached files and the phone calls logged in Play.Output.
 */
using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

// The high-score board, the ads and Facebook, against the WebStub.
public class OnlineTests
{
	const string AdXml = "ad.xml";

	/// <summary>
	/// Builds four ads: feed_me shown with its own picture and destination, bomb_expert hidden,
	/// werewolf_avenger shown with neither, and new_game shown with a picture but no destination.
	/// The global argument fills the top display flag.
	/// </summary>
	static string Ads (string global)
	{
		return "<unityplay>\n<adurl>http://ads.example/from</adurl>\n<display>" + global + "</display>\n"
			+ "<gamead><name>feed_me</name><display>true</display><picurl>http://gamead.adportal.example/web_ad/feed.png</picurl><desturl>http://shop.example/feed</desturl></gamead>\n"
			+ "<gamead><name>bomb_expert</name><display>false</display><picurl></picurl><desturl></desturl></gamead>\n"
			+ "<gamead><name>werewolf_avenger</name><display>true</display><picurl></picurl><desturl></desturl></gamead>\n"
			+ "<gamead><name>new_game</name><display>true</display><picurl>http://gamead.adportal.example/web_ad/new.png</picurl><desturl></desturl></gamead>\n"
			+ "</unityplay>\n";
	}

	[Fact]
	public void HighScoresListTheBoardAndSubmitTheCleanedNameWithTheBest ()
	{
		string server = Play.Server ();
		// A random suffix of six hex digits keeps the name apart from earlier runs, because the
		// board keeps every name's best for as long as it runs.
		string name = "Ann" + Guid.NewGuid ().ToString ("N").Substring (0, 6);
		Play.Start ("highScores", "WWW_SERVER=" + server);
		PlayerPrefs.SetFloat ("bestScore", 321);
		Application.LoadLevel ("highScores");
		// The typed | and / are dropped, so the board shows the name plus xy. Both characters are
		// separators in the board's URL path and in its name|score lines.
		Play.Run ("wait 0.1", "type " + name + "|x/y", "tap Submit");
		Play.Run ("wait 0.1");
		Assert.Contains (name + "xy", GUI.lines);
		Assert.Contains ("321", GUI.lines);
		Assert.Contains ("[Submit Score   321]", GUI.lines);

		// A fresh start reads the board again and still lists the name.
		Play.Start ("highScores", "WWW_SERVER=" + server);
		Play.Run ("wait 0.1");
		Assert.Contains (name + "xy", GUI.lines);
		Play.Run ("tap BACK", "wait 0.04");
		Assert.Equal ("MainMenu", Application.loadedLevelName);
		Play.Start ("highScores", "WWW_SERVER=" + server);
		Play.Run ("key Escape", "wait 0.04");
		Assert.Equal ("logo", Application.loadedLevelName);
	}

	[Fact]
	public void AdListComesFromDefaultsAndTheServerAndTheBannerSwapsGrowsAndOpens ()
	{
		Play.WebFile ("gamead.adportal.example/web_ad/" + AdXml, Ads ("true"));
		Play.WebFile ("gamead.adportal.example/web_ad/feed.png", "feed");
		Play.WebFile ("gamead.adportal.example/web_ad/new.png", "new");
		Play.Start ("MainMenu", "WWW_SERVER=" + Play.Server ());
		Play.Run ("wait 0.1");
		ManageAd ads = Play.Get<ManageAd> ("adweb");
		// The list holds 10 entries although the XML names four, and hidden ads keep bDisplay
		// false. An ad with no destination gets the list's adurl with srcid and destid added, here
		// werewolf_avenger and new_game, while werewolf_avenger itself is absent from the list.
		Assert.Equal (10, ads.AdList.Count);
		Assert.False (ads.AdList.Find (a => a.name == "bomb_expert").bDisplay);
		Assert.Equal ("http://shop.example/feed", ads.AdList.Find (a => a.name == "feed_me").adurl);
		Assert.Equal ("http://ads.example/from?srcid=werewolf_avenger&destid=new_game", ads.AdList.Find (a => a.name == "new_game").adurl);
		Assert.DoesNotContain (ads.AdList, a => a.name == "werewolf_avenger");
		Assert.StartsWith ("localad", Play.Find ("AdBanner").renderer.material.mainTexture.name);

		// Pictures arrive in the background, so up to 60 steps of 5 s are allowed until one ad
		// texture named .png is loaded.
		for (int i = 0; i < 60 && !ads.AdList.Exists (a => a.adtex != null && a.adtex.name.EndsWith (".png")); i++) {
			Play.Run ("wait 5");
		}
		Assert.Contains (ads.AdList, a => a.adtex != null && a.adtex.name.EndsWith (".png"));
		// Pressing scales the banner to 1.1 and releasing it opens its address. A tap at (410,
		// 640) opens an address too, without logging out of Facebook.
		Play.Run ("tap GiftExitBut", "down AdBanner");
		Assert.Equal (1.1f, Play.Get<exSprite> ("AdBanner").scale.x, 2);
		Play.Run ("up AdBanner");
		Assert.Contains ("phone: open url http", Play.Output.ToString ());
		Play.Output.GetStringBuilder ().Clear ();
		Play.Run ("tap 410 640");
		Assert.Contains ("phone: open url http", Play.Output.ToString ());
		Assert.DoesNotContain ("facebook log out", Play.Output.ToString ());

		// With the global flag false, globladis is false and the next MainMenu load has no banner.
		Play.WebFile ("gamead.adportal.example/web_ad/" + AdXml, Ads ("false"));
		Play.Start ("MainMenu", "WWW_SERVER=" + Play.Server ());
		Play.Run ("wait 0.1");
		Assert.False (Play.Get<ManageAd> ("adweb").globladis);
		Application.LoadLevel ("MainMenu");
		Play.Run ("wait 0.1");
		Assert.Null (Play.Find ("AdBanner"));

		// With one ad left to show, each swap keeps it.
		string one = "<unityplay>\n<adurl>http://ads.example/from</adurl>\n<display>true</display>\n";
		foreach (string name in new[] { "bomb_expert", "unblock_car", "tomb_jewels", "all", "light_up", "3d_bowling", "darts_man", "bmx_monkey" }) {
			one += "<gamead><name>" + name + "</name><display>false</display></gamead>\n";
		}
		Play.WebFile ("gamead.adportal.example/web_ad/" + AdXml, one + "</unityplay>\n");
		Play.Start ("MainMenu", "WWW_SERVER=" + Play.Server ());
		// The 50 s of play run on a background thread, so that Join can give up after 20 s of real
		// time and fail the check instead of blocking.
		Thread play = new Thread (() => Play.Run ("wait 50")) { IsBackground = true };
		play.Start ();
		Assert.True (play.Join (20000));
		// After 50 s the banner still shows AdList[1].localtex.
		Assert.Equal (Play.Get<ManageAd> ("adweb").AdList [1].localtex, Play.Find ("AdBanner").renderer.material.mainTexture);
	}

	static string Friends (int count)
	{
		// Each call writes a new file under the temp folder. The first line is the user, 100,Me;
		// friend i gets score 900 - 100i and id 201 + i, so count 2 gives 900,Friend0,201 and
		// 800,Friend1,202. Only ids 201 and 100 have a picture served.
		string file = Path.Combine (Path.GetTempPath (), "game-tests", "fb" + Guid.NewGuid ().ToString ("N") + ".txt");
		Directory.CreateDirectory (Path.GetDirectoryName (file));
		string text = "100,Me\n";
		for (int i = 0; i < count; i++) {
			text += (900 - 100 * i) + ",Friend" + i + "," + (201 + i) + "\n";
		}
		File.WriteAllText (file, text);
		Play.WebFile ("graph.facebook.com/201/picture", "jpeg201");
		Play.WebFile ("graph.facebook.com/100/picture", "jpeg100");
		return file;
	}

	static void GameOver (string fb, int score, string logout = "wait 0", bool sessionOpen = false)
	{
		// Logs in with the tap, or, when sessionOpen is set, sends OnSureOpenSession instead. It
		// then runs the logout step, which does nothing by default, goes through help into a run
		// with spawning stopped, and dies on a tree. After 2.1 s it sets the score and declines
		// the revive, which brings up the game-over screen.
		Play.Start ("MainMenu", "WWW_SERVER=" + Play.Server (), "FB_DATA=" + fb);
		Play.Run ("wait 1");
		if (sessionOpen) {
			// The phone's answer at launch when its session is still open: no user id comes with it.
			Play.Find ("FbMan").SendMessage ("OnSureOpenSession", "true");
		}
		Play.Run ("tap GiftExitBut", sessionOpen ? "wait 0" : "tap FbLoginBut", "wait 0.2", logout, "tap PlayBut", "wait 0.1", "tap HelpStart", "wait 0.1");
		Play.StopSpawner ();
		Play.Run ("wait 3");
		Play.Hit (Play.Get<GameController> ("GameController").treeobjects [0]);
		Play.Run ("wait 2.1");
		scoreDisplayer.score = score;
		Play.Run ("tap Fu_CancelBuy", "wait 0.1");
	}

	[Fact]
	public void FacebookChecksTheRegionLogsInAndCachesPictures ()
	{
		// NO_SOCIAL=1 turns Facebook use off.
		Play.Start ("MainMenu", "NO_SOCIAL=1");
		Play.Run ("wait 0.1");
		Assert.False (Play.Get<FbFun> ("FbMan").bUseFb);

		Play.Start ("MainMenu", "WWW_SERVER=" + Play.Server (), "FB_DATA=" + Friends (2));
		Play.Run ("wait 0.1");
		FbFun fb = Play.Get<FbFun> ("FbMan");
		Assert.True (fb.bUseFb);
		Assert.False (fb.bFaceBookLogin);
		Play.Run ("wait 1", "tap GiftExitBut", "tap FbLoginBut", "wait 0.2");
		Assert.True (fb.bFaceBookLogin);
		Assert.Equal ("100", fb.FbUserId);
		Assert.Equal ("Me", fb.FbUserName);
		// Logging in reads the friend file: id 100 and name Me come from its first line, and
		// ScoresList holds two friends with Friend1 second.
		Assert.Equal (2, fb.ScoresList.Count);
		Assert.Equal ("Friend1", fb.ScoresList [1].username);
		Assert.Contains ("facebook invite friends", Play.Output.ToString ());
		// Pictures are cached under Play.DataPath by id. Id 202 has no picture served, so no file
		// is written for it.
		Assert.True (File.Exists (Path.Combine (Play.DataPath, "100.jpg")));
		Assert.True (File.Exists (Path.Combine (Play.DataPath, "201.jpg")));
		Assert.False (File.Exists (Path.Combine (Play.DataPath, "202.jpg")));
		// A scores message replaces the list, and these five fields give a single entry, Ann.
		Play.Find ("FbMan").SendMessage ("OnGetScores", "120,Ann,7,90,Bob");
		Assert.Single (fb.ScoresList);
		Assert.Equal ("Ann", fb.ScoresList [0].username);

		Play.Run ("tap FbLogoutBut");
		// Logging out clears the user id to the empty string.
		Assert.Equal ("", fb.FbUserId);
		Assert.Contains ("facebook log out", Play.Output.ToString ());
	}

	[Fact]
	public void RankTipShowsOwnRowAndTheFriendAboveAfterPublishingTheBest ()
	{
		GameOver (Friends (2), 750);
		// The score 750 is published. The tip shows the player's own row ranked 3, after friends
		// at 900 and 800, with Friend1, the friend directly above, as the second item.
		Assert.Equal (750, PlayerPrefs.GetInt ("gameplaypubscore"));
		Assert.Equal ("Me", Play.Find ("Item1").transform.FindChild ("NameText").GetComponent<TextMesh> ().text);
		Assert.Equal ("3", Play.Find ("Item1").transform.FindChild ("NoText").GetComponent<TextMesh> ().text);
		Assert.Equal ("Friend1", Play.Find ("Item2").transform.FindChild ("NameText").GetComponent<TextMesh> ().text);
		Assert.Null (Play.Find ("InviteFriendBut"));
		Assert.Null (Play.Find ("LoginBut"));
		// The profile picture comes from the cached bytes for id 100.
		Assert.Equal ("jpeg100", System.Text.Encoding.UTF8.GetString (((Texture2D)Play.Find ("Item1").transform.FindChild ("ProfilePic").renderer.material.mainTexture).bytes));

		// Offline, a failed publish is sent once more, then left.
		string fb = Friends (2);
		GameOver (fb, 750);
		// Deleting the friend file makes the publish of the new best, 800, fail. Two failure lines
		// are logged: the first try and one retry.
		File.Delete (fb);
		PlayerPrefs.SetInt ("gameplaybestScore", 800);
		Play.Get<ManaagFBTip> ("FbTip").StartDisplayTip ();
		Play.Run ("wait 0.5");
		Assert.Equal (2, Play.Output.ToString ().Split ("facebook publish 800 failed").Length - 1);

		// A launch with the session still open: the tip waits for a login to bring the id.
		GameOver (Friends (2), 10, "wait 0", true);
		Assert.NotNull (Play.Find ("LoginBut"));
		Assert.Null (Play.Find ("Item1"));
		Play.Run ("tap LoginBut", "wait 0.2");
		Assert.Equal ("Me", Play.Find ("Item1").transform.FindChild ("NameText").GetComponent<TextMesh> ().text);

		// A friend file that does not exist leaves the login button shown and no rows.
		GameOver (Path.Combine (Play.WebRoot, "nobody.txt"), 10);
		Assert.NotNull (Play.Find ("LoginBut"));
		Assert.Null (Play.Find ("Item1"));

		// Logging out before the run also brings the login button back.
		GameOver (Friends (2), 10, "tap FbLogoutBut");
		Assert.NotNull (Play.Find ("LoginBut"));
		Assert.Null (Play.Find ("Item1"));
	}

	[Fact]
	public void FriendsListIsBuiltRankedAndDraggedAndItsButtonsWork ()
	{
		GameOver (Friends (6), 750);
		// Six friends and the player give 7 rows. At 750 the player is third, behind 900 and 800.
		Assert.Equal (7, Play.Find ("itemMange").transform.childCount);
		Transform third = Play.Find ("itemMange").transform.GetChild (2);
		Assert.Equal ("Me", third.FindChild ("NameText").GetComponent<TextMesh> ().text);
		Assert.Equal ("3", third.FindChild ("NoText").GetComponent<TextMesh> ().text);

		float y = Play.Find ("itemMange").transform.position.y;
		// A drag of 72 pixels, from y 472 to y 544, raises itemMange by 3 units.
		Play.Run ("down 240 472", "move 240 520", "move 240 544", "up 240 544");
		Assert.Equal (y + 3f, Play.Find ("itemMange").transform.position.y, 1);
		// Challenge sends the current score, invite calls the invite, and back removes
		// FriendsList.
		Play.Run ("tap butchallege", "tap butinvite", "tap butback", "wait 0.04");
		Assert.Contains ("facebook challenge with 750", Play.Output.ToString ());
		Assert.Contains ("facebook invite friends", Play.Output.ToString ());
		Assert.Null (Play.Find ("FriendsList"));
	}
}
