/*
 * Checks that the logo scene opens MainMenu after about two seconds, or at once on a tap.
 */
using UnityEngine;
using Xunit;

public class SplashTests
{
	[Fact]
	public void LogoOpensTheMenuAfterTwoSeconds ()
	{
		Play.Start ("logo");
		Play.Run ("wait 1.8");
		Assert.Equal ("logo", Application.loadedLevelName);
		Play.Run ("wait 0.3");
		Assert.Equal ("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void TapOpensTheMenuAtOnce ()
	{
		Play.Start ("logo");
		Play.Run ("tap 100 100");
		Assert.Equal ("MainMenu", Application.loadedLevelName);
	}
}
