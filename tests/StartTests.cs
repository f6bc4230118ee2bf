/*
 * A smoke test from the fresh world: the splash reaches the menu after 1.6 s, New Game loads
 * Prague, and no exception is printed.
 */
using UnityEngine;
using Xunit;

public class StartTests : World
{
	[Fact]
	public void SplashOpensTheMenuAndANewGameStartsPrague ()
	{
		Assert.Equal ("splash", Application.loadedLevelName);
		Run ("wait 1.6");
		Assert.Equal ("menu", Application.loadedLevelName);
		Run ("tap NewGame", "wait 1");
		Assert.Equal ("Prague", Application.loadedLevelName);
		Assert.DoesNotContain ("Exception", Printed ());
	}
}
