/*
 * Drives the gameplay scene through Play and checks the runner, score, spawner, scenery and
 * milestone sign. Each test boots with Play.ToGameplay or Play.Start, which put the game's static
 * fields back to their launch values and seed Random with 1, then advances time with "wait"
 * commands. Spawner tests first call Play.StopSpawner, so only the objects they make by calling
 * createNew through reflection appear under GameController. Shared static state such as
 * scoreDisplayer.score and player.health is set directly, which is why the assembly turns off test
 * parallelisation.
 */
using UnityEngine;
using Xunit;

// Running, spawning, the scenery and the milestones.
public class RunTests
{
	/// <summary>
	/// Looked up by name on each access, so after a second ToGameplay in the same test it finds the
	/// newly loaded GameController.
	/// </summary>
	static GameController Spawner { get { return Play.Get<GameController> ("GameController"); } }

	[Fact]
	public void TapJumpsToTheOtherWallUnlessAButtonTookItOrAJumpPlays ()
	{
		Play.ToGameplay ();
		player p = Play.Player;
		Assert.True (p.isLeft);
		// The space key jumps from the left wall. At 0.2 s isLeft has already flipped while
		// leftToRightJump still plays and the texture shows a jump frame.
		Play.Run ("key Space", "wait 0.2");
		Assert.False (p.isLeft);
		Assert.Equal ("leftToRightJump", p.animation.playing);
		Assert.InRange (p.transform.position.x, -8f, 8f);
		Assert.StartsWith ("jump", p.renderer.material.mainTexture.name);
		// A second press in mid-jump is expected to do nothing: isLeft stays false and the dust
		// emitter stays off until landing.
		Play.Run ("key Space");
		Assert.False (p.isLeft);
		Assert.False (Play.Get<ParticleEmitter> ("dust").emit);
		Play.Run ("wait 0.5");
		Assert.True (Play.Get<ParticleEmitter> ("dust").emit);
		// After landing the runner sits at x = 9.5, the mirror of the -9.5 checked on the left
		// wall below.
		Assert.Equal (9.5f, p.transform.position.x);
		Assert.StartsWith ("run", p.renderer.material.mainTexture.name);
		// A tap on the shield button must not also count as a jump.
		Play.Run ("tap ShildBut");
		Assert.False (p.isLeft);
		// A screen tap at 240,500 jumps back. localScale.x is expected to be 6 on the left wall.
		Play.Run ("tap 240 500", "wait 0.5");
		Assert.True (p.isLeft);
		Assert.Equal (-9.5f, p.transform.position.x);
		Assert.Equal (6f, p.transform.localScale.x);
	}

	[Fact]
	public void ScoreGrowsScrollSpeedsUpAndBoundsWrapIntoRoundsOfGold ()
	{
		Play.ToGameplay ();
		// After 4.2 s the score is above 50 and the label shows it rounded. A scroll speed y below
		// -30 and bound0 above zero reflect the speed-up and the wrapping.
		Play.Run ("wait 4.2");
		Assert.True (scoreDisplayer.score > 50);
		Assert.Equal ("" + Mathf.Round (scoreDisplayer.score), Play.Get<TextMesh> ("score").text);
		Assert.True (staticSpeed.scrollingSpeed.y < -30f);
		Assert.True (Play.Find ("bound0").transform.position.y > 0);
		Assert.Contains (Play.Children ("GameController"), n => n.StartsWith ("Gold"));
		// Over the next second the score should grow by about 30, with ±1.5 allowed for frame
		// timing, giving the 28.5 to 31.5 range.
		float before = scoreDisplayer.score;
		Play.Run ("wait 1");
		Assert.InRange (scoreDisplayer.score - before, 28.5f, 31.5f);
	}

	[Fact]
	public void SpawnerPicksFromAllContentUpTo1000AndFromItsObjectsAbove ()
	{
		Play.ToGameplay ();
		// With the timed spawns removed, 200 direct createNew calls at the starting score must
		// include at least one shield, magnet or destroy pick-up.
		Play.StopSpawner ();
		for (int i = 0; i < 200; i++) {
			Play.Call (Spawner, "createNew");
		}
		Play.Run ("wait 0.1");
		Assert.Contains (Play.Children ("GameController"), n => n.StartsWith ("shieldPick") || n.StartsWith ("MagnetBao") || n.StartsWith ("DestroyPick"));

		// A second fresh start at score 1500: 100 spawns must leave over 50 children and no name
		// containing Pick or Magnet.
		Play.ToGameplay ();
		Play.StopSpawner ();
		scoreDisplayer.score = 1500;
		for (int i = 0; i < 100; i++) {
			Play.Call (Spawner, "createNew");
		}
		Play.Run ("wait 0.1");
		Assert.True (Play.Find ("GameController").transform.childCount > 50);
		Assert.DoesNotContain (Play.Children ("GameController"), n => n.Contains ("Pick") || n.Contains ("Magnet"));
	}

	[Fact]
	public void ControlgameSpawnsAsItsChildrenAndRemovesItselfAfterDeath ()
	{
		// controlgame is in the samples scene. After 6 s it must have spawned children, and once
		// player.health is 0 it must be gone within 2.5 s.
		Play.Start ("samples");
		Play.Run ("wait 6");
		Assert.True (Play.Find ("controlgame").transform.childCount > 0);
		player.health = 0;
		Play.Run ("wait 2.5");
		Assert.Null (Play.Find ("controlgame"));
	}

	[Fact]
	public void ControlgameTakesARolledTypeOtherThanTheCurrentOneUnder1500 ()
	{
		Play.Start ("samples");
		controlgame cg = Play.Get<controlgame> ("controlgame");
		// Dropping its scheduled invokes means createNew runs only when this test calls it.
		World.invokes.RemoveAll (i => i.owner == cg);
		// ContentType is a private nested enum, so its values are built with Enum.ToObject.
		System.Type types = typeof (controlgame).GetNestedType ("ContentType", System.Reflection.BindingFlags.NonPublic);
		foreach (float score in new[] { 400f, 800f, 1200f }) {
			scoreDisplayer.score = score;
			bool changed = false;
			for (int i = 0; i < 60; i++) {
				// beforetype is forced to 2 and repeattime to 0 before each call. At each score
				// below 1500, at least one of 60 calls must leave another type.
				Play.SetField (cg, "beforetype", System.Enum.ToObject (types, 2));
				Play.SetField (cg, "repeattime", 0);
				Play.Call (cg, "createNew");
				changed |= (int)Play.Field<object> (cg, "beforetype") != 2;
			}
			Assert.True (changed, "score " + score);
		}
	}

	[Fact]
	public void SceneryScrollsWrapsPulsesFadesSpinsAndVanishesOffScreen ()
	{
		Play.ToGameplay ();
		Play.StopSpawner ();
		Transform cloud = Play.Find ("cloud").transform;
		float backY = Play.Find ("background").transform.position.y;
		Vector3 glow = Play.Find ("glow").transform.localScale;
		Quaternion sun = Play.Find ("sun").transform.rotation;
		// Hit places a tree on the runner, which is then moved to x 8.5, y 10. The tree and the
		// wolves instance are both expected to be destroyed within 1.5 s.
		GameObject tree = Play.Hit (Spawner.treeobjects [0]);
		tree.transform.position = new Vector3 (8.5f, 10, -5);
		GameObject wolves = (GameObject)Object.Instantiate (Spawner.wolfobjects [0]);
		Play.Run ("wait 1.5");
		Assert.NotEqual (backY, Play.Find ("background").transform.position.y);
		Assert.NotEqual (glow, Play.Find ("glow").transform.localScale);
		Assert.NotEqual (sun.eulerAngles, Play.Find ("sun").transform.rotation.eulerAngles);
		Assert.True (Play.Find ("fog").renderer.material.color.a > 0.5f);
		Assert.True (Play.Find ("bound0").renderer.material.values.ContainsKey ("_MainTex_Offset"));
		Assert.True (Play.Find ("powerIndicator").renderer.material.values.ContainsKey ("_MainTex_Offset"));
		Assert.True (tree == null);
		Assert.True (wolves == null);
		// After 12 more seconds the cloud must still lie within x ±18.
		Play.Run ("wait 12");
		Assert.InRange (cloud.position.x, -18f, 18f);

		GameObject gold = Play.Hit (Spawner.GoldType [0]);
		gold.transform.position = new Vector3 (0, 10, 0);
		// A gold group whose coins are all destroyed must remove itself within 0.1 s.
		foreach (Transform coin in gold.transform) {
			Object.Destroy (coin.gameObject);
		}
		Play.Run ("wait 0.1");
		Assert.True (gold == null);
		// A second gold type turned 90 degrees at y 25 keeps x at 8 to one decimal while it falls
		// to between -10 and 15 in 0.5 s.
		GameObject turned = Play.Hit (Spawner.GoldType [1]);
		turned.transform.position = new Vector3 (8, 25, 0);
		turned.transform.localEulerAngles = new Vector3 (0, 0, 90);
		Play.Run ("wait 0.5");
		Assert.Equal (8f, turned.transform.position.x, 1);
		Assert.InRange (turned.transform.position.y, -10f, 15f);

		// Loading helpsce from the samples scene must keep an object named keeper.
		Play.Start ("samples");
		Play.Run ("wait 0.1");
		Application.LoadLevel ("helpsce");
		Play.Run ("wait 0.1");
		Assert.NotNull (Play.Find ("keeper"));
	}

	[Fact]
	public void MilestonesShowFrom500To10000AndTheNewRecordSignWhenTheBestIsPassed ()
	{
		Play.ToGameplay ();
		// The best score is stored as 100 before gameplay reloads, so the marks below pass it and
		// raise the newRecord sign.
		PlayerPrefs.SetInt ("gameplaybestScore", 100);
		Application.LoadLevel ("gameplay");
		Play.Run ("wait 0.1");
		Play.StopSpawner ();
		// Each mark is set one above and given one 0.04 s frame, which must show that mark's
		// sprite and start milestoneShow.
		foreach (int mark in new[] { 500, 1000, 3000, 5000, 7000, 10000 }) {
			scoreDisplayer.score = mark + 1;
			Play.Run ("wait 0.04");
			Assert.Equal ("s_milestone" + mark, Play.Sprite ("milestone"));
			Assert.Equal ("milestoneShow", Play.Find ("milestone").animation.playing);
		}
		Assert.NotNull (Play.Find ("newRecord"));
		// The spark clone appears within 1.2 s, and both the sign and the spark are gone 3.2 s
		// later.
		Play.Run ("wait 1.2");
		Assert.NotNull (Play.Find ("newRecordSpark(Clone)"));
		Play.Run ("wait 3.2");
		Assert.Null (Play.Find ("newRecord"));
		Assert.Null (Play.Find ("newRecordSpark(Clone)"));
	}
}
