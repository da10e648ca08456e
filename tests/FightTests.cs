/*
 * Drives a run in the gameplay scene with spawning stopped, puts single prefabs in the runner's
 * way through Play.Hit, and checks player.health, the power state, stock counts and effect objects
 * by name. Each section restarts through Run, so health is back at 1 before the next case. Meet
 * adds one 0.04 s step so that a contact's result is visible to the assert that follows.
 */
using UnityEngine;
using Xunit;

// What the runner meets, the powers, and the shield and lightning buttons.
public class FightTests
{
	static GameController Spawner { get { return Play.Get<GameController> ("GameController"); } }

	/// <summary>
	/// Loads gameplay, stops the spawner, then lets 3 s pass before anything is placed.
	/// </summary>
	static void Run ()
	{
		Play.ToGameplay ();
		Play.StopSpawner ();
		Play.Run ("wait 3");
	}

	static void Meet (GameObject prefab) { Play.Hit (prefab); Play.Run ("wait 0.04"); }

	[Fact]
	public void EnemyKillsOnTheWallButNotWhileJumpingUnlessATreeOrClimber ()
	{
		Run ();
		// A tree leaves health at 1 after 1.5 s. Space is then pressed with a hawk placed at y -8,
		// and half a second later the hawk is gone and health is unchanged, while the second tree
		// kills.
		Object.Instantiate (Spawner.treeobjects [1]);
		Play.Run ("wait 1.5");
		Assert.Equal (1, player.health);
		GameObject hawk = (GameObject)Object.Instantiate (Spawner.yingobjects [0], new Vector3 (0, -8, -5), Quaternion.identity);
		Play.Run ("key Space", "wait 0.5");
		Assert.True (hawk == null);
		Assert.Equal (1, player.health);
		Object.Instantiate (Spawner.treeobjects [1]);
		Play.Run ("wait 1.5");
		Assert.Equal (0, player.health);

		// Jumping into a wolf kills it at no cost and starts no power. A tree met the same way
		// still kills.
		Run ();
		Play.Run ("key Space");
		Meet (Spawner.wolfobjects [0]);
		Assert.Equal (1, player.health);
		Assert.Equal (0, Play.Player.powerCount);
		Assert.Equal (0, Play.Count ("squarilEnemy"));
		Play.Run ("key Space");
		Meet (Spawner.treeobjects [0]);
		Assert.Equal (0, player.health);

		// A monkey kills even during a jump, and a hawk kills when it is met without one.
		Run ();
		Play.Run ("key Space");
		Meet (Spawner.monkeyobjects [0]);
		Assert.Equal (0, player.health);

		Run ();
		Meet (Spawner.yingobjects [0]);
		Assert.Equal (0, player.health);
	}

	[Fact]
	public void ShieldTakesOneHitAndLightningTenSeconds ()
	{
		Run ();
		Meet (Spawner.baowuobjects [0]);
		Assert.NotNull (Play.Find ("shield"));
		Play.Run ("wait 0.5");
		Assert.NotEqual (0f, Play.Find ("shield").transform.rotation.eulerAngles.z);
		Assert.Equal (Play.Find ("player").transform.position, Play.Find ("shield").transform.position);
		Meet (Spawner.treeobjects [0]);
		Assert.Equal (1, player.health);
		Assert.Null (Play.Find ("shield"));

		// baowuobjects[2] starts the lightning: trees are harmless for 10 s. After that DestroyPar
		// gives way to DestroyDisPar and the next tree kills.
		Meet (Spawner.baowuobjects [2]);
		Assert.NotNull (Play.Find ("DestroyPar"));
		Play.Run ("wait 9");
		Meet (Spawner.treeobjects [0]);
		Assert.Equal (1, player.health);
		Play.Run ("wait 1.1");
		Assert.Null (Play.Find ("DestroyPar"));
		Assert.NotNull (Play.Find ("DestroyDisPar"));
		Meet (Spawner.treeobjects [0]);
		Assert.Equal (0, player.health);
	}

	[Fact]
	public void ThreeKillsOfOneAnimalStartItsPowerUntilTheAnimationEnds ()
	{
		Run ();
		// A hawk kill followed by a wolf kill leaves powerCount at 0 with the wolf in powerIcon0,
		// so only the wolf kills count toward the power. The second and third wolves raise it to 1
		// and then 2, which doubles timeScale.
		Play.Run ("key Space");
		Meet (Spawner.yingobjects [0]);
		Play.Run ("wait 0.5", "key Space");
		Meet (Spawner.wolfobjects [0]);
		Assert.Equal (0, Play.Player.powerCount);
		Assert.Equal ("s_items_wolf", Play.Sprite ("powerIcon0"));
		Play.Run ("wait 0.5", "key Space");
		Meet (Spawner.wolfobjects [0]);
		Assert.Equal (1, Play.Player.powerCount);
		Assert.NotNull (Play.Find ("powerIcon1"));
		Play.Run ("wait 0.5", "key Space");
		Meet (Spawner.wolfobjects [0]);
		Assert.Equal (2, Play.Player.powerCount);
		Assert.Equal (2f, Time.timeScale);
		Assert.Equal ("powerAnimation2", Play.Player.animation.playing);

		// While the power lasts, a tree and a hawk are both harmless, the coin line placed at y 5
		// gets an iTween on its child 3, and nadopar is shown.
		GameObject gold = Play.Hit (Spawner.GoldType [0]);
		gold.transform.position = new Vector3 (0, 5, 0);
		Meet (Spawner.treeobjects [0]);
		Meet (Spawner.yingobjects [0]);
		Assert.Equal (1, player.health);
		Assert.NotNull (gold.transform.GetChild (3).GetComponent<iTween> ());
		Assert.NotNull (Play.Find ("nadopar"));

		// After 5 s the power is over and timeScale is back at 1, yet a tree met at once does no
		// harm. Only 3 s later does a tree kill.
		Play.Run ("wait 5");
		Assert.Equal (0, Play.Player.powerCount);
		Assert.Equal (1f, Time.timeScale);
		Meet (Spawner.treeobjects [0]);
		Assert.Equal (1, player.health);
		Play.Run ("wait 3");
		Meet (Spawner.treeobjects [0]);
		Assert.Equal (0, player.health);
	}

	[Fact]
	public void GoldIsCountedAndTheMagnetDrawsCoinsFor15Seconds ()
	{
		Run ();
		// One coin line adds 2 gold, shown in GoldNum and saved in the store. The hit coin's
		// renderer is turned off, and a particle clone and a sound clone appear.
		GameObject line = Play.Hit (Spawner.GoldType [0]);
		Play.Run ("wait 0.04");
		Assert.Equal ("2", Play.Get<TextMesh> ("GoldNum").text);
		Assert.Equal (2, Play.Store.GetGoldCount ());
		Assert.False (line.transform.GetChild (0).renderer.enabled);
		Assert.NotNull (Play.Find ("coinPar(Clone)"));
		Assert.NotNull (Play.Find ("coinSound(Clone)"));

		Assert.Null (Play.Find ("MagnetPar"));
		Assert.Null (Play.Find ("DestroyDisPar"));
		Meet (Spawner.baowuobjects [1]);
		Assert.NotNull (Play.Find ("MagnetPar"));
		Assert.Null (Play.Find ("mess"));
		Assert.True (Play.Get<AudioSource> ("MagnetGet").isPlaying);
		// While the magnet lasts, a line placed at (5, 10) has its first coin drawn by an iTween
		// within 0.1 s. The magnet effect is gone by 15 s.
		GameObject far = Play.Hit (Spawner.GoldType [1]);
		far.transform.position = new Vector3 (5, 10, 0);
		Play.Run ("wait 0.1");
		Assert.NotNull (far.transform.GetChild (0).GetComponent<iTween> ());
		Play.Run ("wait 15");
		Assert.Null (Play.Find ("MagnetPar"));
	}

	[Fact]
	public void ShieldAndLightningButtonsUseStockOrPauseAndBuy ()
	{
		Run ();
		// Each button uses one item from stock, which brings both counts to 0.
		Play.Run ("tap ShildBut", "tap ThunderBut");
		Assert.Equal ("0", Play.Get<TextMesh> ("ShildNum").text);
		Assert.Equal ("0", Play.Get<TextMesh> ("ThunderNum").text);
		Assert.NotNull (Play.Find ("shield"));
		Assert.NotNull (Play.Find ("DestroyPar"));
		Play.Run ("wait 10.5");
		Meet (Spawner.treeobjects [0]);
		Assert.Null (Play.Find ("shield"));

		// With no stock, a tap pauses the game, stops scrolling and asks for billing 002. One
		// frame later, unpaid, play resumes at the saved speed and no shield is given.
		Vector3 speed = staticSpeed.scrollingSpeed;
		Play.Run ("tap ShildBut");
		Assert.True (staticSpeed.bPause);
		Assert.Equal (Vector3.zero, staticSpeed.scrollingSpeed);
		Assert.Contains ("billing 002", Play.Output.ToString ());
		Play.Run ("wait 0.04");
		Assert.False (staticSpeed.bPause);
		Assert.Equal (speed.y, staticSpeed.scrollingSpeed.y, 1);
		Assert.Null (Play.Find ("shield"));

		// With PayNext set, billing 003 brings lightning without a pause and leaves 2 in stock.
		Activity.PayNext = true;
		Play.Run ("tap ThunderBut", "wait 0.04");
		Assert.Contains ("billing 003", Play.Output.ToString ());
		Assert.False (staticSpeed.bPause);
		Assert.NotNull (Play.Find ("DestroyPar"));
		Assert.Equal ("2", Play.Get<TextMesh> ("ThunderNum").text);
		Assert.Equal (2, Play.Store.GetTotalThunderCount ());
	}
}
