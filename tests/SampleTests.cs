/*
 * Checks the samples scene: the camera's chain of image-effect passes and the iTween sample
 * objects. Each test starts with Play.Start, so its wait times count from scene load.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The image effects and the iTween samples.
public class SampleTests
{
	[Fact]
	public void EachEnabledEffectPassesTheCameraImageThroughItsMaterial ()
	{
		Play.Start ("samples");
		Play.Run ("wait 0.1");
		Camera cam = Camera.main;
		// passes lists the materials in effect order. Turning TwirlEffect off must drop its pass
		// on the next frame and keep the order of the others.
		Assert.Equal (new[] { "Hidden/Sepiatone Effect", "Hidden/Twirt Effect Shader", "Hidden/Twist Effect" }, cam.image.passes.Select (m => m.name));
		Assert.Equal (50f, cam.image.passes [1].values ["_Angle"]);
		Assert.Equal (new Vector3 (0.3f, 0.3f, 0), cam.image.passes [1].values ["_Radius"]);
		Assert.Equal (new Vector3 (0.4f, 0.4f, 0), cam.image.passes [2].values ["_Radius"]);
		cam.GetComponent<TwirlEffect> ().enabled = false;
		Play.Run ("wait 0.04");
		Assert.Equal (new[] { "Hidden/Sepiatone Effect", "Hidden/Twist Effect" }, cam.image.passes.Select (m => m.name));
	}

	[Fact]
	public void SamplesFollowThePathTiltBackAndForthAndShowTheirText ()
	{
		Play.Start ("samples");
		Transform mover = Play.Find ("MoveSample").transform;
		Transform tilt = Play.Find ("RotateSample").transform;
		// At 1.4 s the tilt sample is near 30 degrees on x. One second later it is back at 0,
		// which reads as either just above 0 or just below 360.
		Play.Run ("wait 1.4");
		Assert.InRange (tilt.rotation.eulerAngles.x, 29f, 31f);
		Play.Run ("wait 1");
		Assert.True (tilt.rotation.eulerAngles.x < 1f || tilt.rotation.eulerAngles.x > 359f);
		Play.Run ("wait 0.1");
		Assert.True (mover.position.y > -8f);
		Play.Run ("wait 2.6");
		// The mover is expected within 0.1 of (6,-8,0) at 5.1 s and within 0.1 of (-6,-8,0) five
		// seconds later.
		Assert.True ((new Vector3 (6, -8, 0) - mover.position).magnitude < 0.1f);
		Play.Run ("wait 5");
		Assert.True ((new Vector3 (-6, -8, 0) - mover.position).magnitude < 0.1f);

		Assert.Contains (GUI.lines, l => l.StartsWith ("iTween can spin"));
		// Tapping the link text is expected to write an "open url" line to Play.Output.
		Play.Run ("tap http://itween");
		Assert.Contains ("open url http://itween.pixelplacement.com", Play.Output.ToString ());
	}
}
