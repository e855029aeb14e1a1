/*
 * Taps the cover's more-games and daily buttons and checks the lines written to the log, where
 * each opened link shows up as an "open url: " line.
 */
using UnityEngine.UI;
using Xunit;

public class CoverTests {
	const string Anim = "RootUI/Game/Win/animBtm/anim";

	[Fact]
	public void MoreGamesOpenTheFetchedLinkAndEachItemItsOwn() {
		Play.Start();
		Play.Tap("RootUI/Cover/btnMore");
		Assert.True(Play.Logged("open url: https://games.example/more"));

		Play.Tap("RootUI/Cover/middle/btnPlay");
		Play.SolveLevel();
		Assert.NotNull(Play.Find(Anim + "/moregames/singleMoreGames").GetComponent<Image>().sprite);
		// Clearing the log drops the line from the cover tap, so the three lines checked below
		// come only from the win panel's taps.
		EngineStandIn.Host.Log.Clear();
		Play.Tap(Anim + "/moregames/singleMoreGames");
		Play.Tap(Anim + "/moregames/item");
		Play.Tap(Anim + "/moregames/item (1)");

		Assert.Equal(new[] { "open url: https://games.example/more", "open url: https://games.example/one", "open url: https://games.example/two" },
			EngineStandIn.Host.Log.FindAll(l => l.StartsWith("open url")));
		Play.NoErrors();
	}

	[Fact]
	public void DailyBonusPrintsDaily() {
		Play.Start();
		Play.Tap("RootUI/Cover/btnDaily");
		Assert.True(Play.Logged("daily "));
	}
}
