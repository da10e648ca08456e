/*
 * Spawns enemy prefabs from the GameController's lists at fixed spots, advances game time through
 * Play.Run and asserts their positions, targets, facing and thrown-object counts. Each check calls
 * Still first and only then places enemies with Place, so the movement it measures comes from the
 * enemies themselves.
 */
using UnityEngine;
using Xunit;

// The enemies' movements and throws, with the world's scrolling stopped.
public class EnemyTests
{
	static GameController Spawner { get { return Play.Get<GameController> ("GameController"); } }

	/// <summary>
	/// Creates the prefab through Play.Hit and moves the result to x, y with z fixed at -5.
	/// </summary>
	static GameObject Place (GameObject prefab, float x, float y)
	{
		GameObject go = Play.Hit (prefab);
		go.transform.position = new Vector3 (x, y, -5);
		return go;
	}

	/// <summary>
	/// Must come before any Place. Stopping the spawner keeps the counts of clones to what was
	/// placed here, and zeroing scrollingSpeed keeps x positions fixed unless an enemy moves
	/// itself.
	/// </summary>
	static void Still ()
	{
		Play.ToGameplay ();
		Play.StopSpawner ();
		staticSpeed.scrollingSpeed = Vector3.zero;
	}

	[Fact]
	public void HawkHoversThenAttacksAcrossTheScreenAndExpires ()
	{
		Still ();
		flyEnemyc right = Place (Spawner.yingobjects [0], 6, 12).GetComponent<flyEnemyc> ();
		flyEnemyc left = Place (Spawner.yingobjects [0], -6, 12).GetComponent<flyEnemyc> ();
		// At 1.9 s the hawk still hovers at its start x. By 2.1 s each hawk aims 16 units past the
		// far side, so the right one targets -16 and the left one targets 16.
		Play.Run ("wait 1.9");
		Assert.Equal (6f, right.transform.position.x, 1);
		Play.Run ("wait 0.2");
		Assert.Equal (-16f, right.target.x);
		Assert.Equal (16f, left.target.x);
		Play.Run ("wait 0.3");
		Assert.True (right.transform.position.x < 6f);
		Assert.True (right.GetComponent<Renderer> ().material.values.ContainsKey ("_MainTex_Offset"));
		// By 4.4 s both hawks are destroyed, and a destroyed Unity object compares equal to null.
		Play.Run ("wait 2");
		Assert.True (right == null);
		Assert.True (left == null);
	}

	[Fact]
	public void WolfPatrolsAndTurnsAtTheEdges ()
	{
		Still ();
		GameObject group = Place (Spawner.wolfobjects [0], 0, 12);
		verticalMovementEnemy wolf = group.transform.GetChild (0).GetComponent<verticalMovementEnemy> ();
		float min = 0, max = 0;
		// 120 steps of 0.04 s cover 4.8 s of patrol. Clamp keeps the running extremes: with min -1
		// and x -3, Clamp(-3, -100, -1) gives -3, while x 2 gives back -1.
		for (int i = 0; i < 120; i++) {
			Play.Run ("wait 0.04");
			min = Mathf.Clamp (wolf.transform.position.x, -100, min);
			max = Mathf.Clamp (wolf.transform.position.x, max, 100);
		}
		Assert.InRange (min, -9.5f, -8f);
		Assert.InRange (max, 8f, 9.5f);
		// The facing follows the direction of travel: a positive moveMentSpeed goes with x scale
		// -0.36, and any other value with 0.36.
		Assert.Equal (wolf.moveMentSpeed > 0 ? -0.36f : 0.36f, wolf.transform.localScale.x, 2);
	}

	[Fact]
	public void NinjaThrowsOneShurikenAndTwoAbove1000 ()
	{
		Still ();
		Place (Spawner.monkeyobjects [1], -8.5f, 12);
		Play.Run ("wait 1.5");
		Assert.Equal (1, Play.Count ("ninjaShuriken(Clone)"));
		shurikenEnemy s = Play.Get<shurikenEnemy> ("ninjaShuriken(Clone)");
		Assert.Equal (16f, s.target.x);
		Assert.NotEqual (Quaternion.identity, s.transform.rotation);

		Play.Run ("wait 4");
		Assert.Equal (0, Play.Count ("ninjaShuriken(Clone)"));

		// Above a score of 1000 a second shuriken follows the first: one by 0.9 s and two by 1.3
		// s.
		scoreDisplayer.score = 1200;
		Place (Spawner.monkeyobjects [1], -8.5f, 12);
		Play.Run ("wait 0.9");
		Assert.Equal (1, Play.Count ("ninjaShuriken(Clone)"));
		Play.Run ("wait 0.4");
		Assert.Equal (2, Play.Count ("ninjaShuriken(Clone)"));
	}

	[Fact]
	public void MonkeyThrowsABananaFromItsAnimationAndASecondOneAbove1000 ()
	{
		Still ();
		Place (Spawner.monkeyobjects [0], 8.5f, 12);
		Play.Run ("wait 1");
		Assert.Equal (1, Play.Count ("ninjaShurikenBanana(Clone)"));
		bananaenemy b = Play.Get<bananaenemy> ("ninjaShurikenBanana(Clone)");
		Assert.Equal (-16f, b.target.x);
		Assert.True (b.transform.position.x < 3.5f);
		Play.Run ("wait 4");
		Assert.Equal (0, Play.Count ("ninjaShurikenBanana(Clone)"));

		// As with the ninja, a score above 1000 adds a second banana 0.4 s after the first.
		scoreDisplayer.score = 1200;
		Place (Spawner.monkeyobjects [0], 8.5f, 12);
		Play.Run ("wait 1");
		Assert.Equal (1, Play.Count ("ninjaShurikenBanana(Clone)"));
		Play.Run ("wait 0.4");
		Assert.Equal (2, Play.Count ("ninjaShurikenBanana(Clone)"));
	}
}
