/*
 * Opens the game's popups (bank, achievements, settings, prize confirm, trophy and wheel) and
 * checks their texts, which rows show, and what coins, gems and uses change. Tests that need a
 * given balance write it into the saved profile and start again with kept prefs. Ad outcomes are
 * set through Advertisement.TestResult before the tap that shows the video.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PopupTests {
	const string Bank = "RootUI/Bank";

	/// A game started from a saved profile that holds this value.
	static void PlayWith(string field, int value) {
		// The first Start creates the prefs file that EditSaved rewrites, and the second loads it,
		// so the game begins with the edited field.
		Play.Start();
		Play.EditSaved(p => p[field] = value);
		Play.Start(keepPrefs: true);
		Play.Tap("RootUI/Cover/middle/btnPlay");
	}

	static string Row(int i) {
		return Play.Nth(Bank + "/items/row", i);
	}

	[Fact]
	public void TopBarAndMenuButtonsOpenTheirPopups() {
		Play.Start();
		(string button, string title)[] cover = {
			("top/btnGems", "RootUI/Bank/Text: Gems"), ("top/btnBank", "RootUI/Bank/Text: Coins"), ("btnShop", "RootUI/Bank/Text: Coins"),
			("btnTasks", "RootUI/Achievements/Text: Achievements"), ("top/btnAchievements", "RootUI/Achievements/Text: Achievements"),
			("top/btnSettings", "RootUI/Settings/Text: Settings")
		};
		// Each entry of Host.Texts() reads "path: text", and the part before "/Text" is the
		// popup's root. For example, "RootUI/Bank/Text: Gems" is closed through
		// "RootUI/Bank/btnClose".
		foreach ((string button, string title) in cover) {
			Play.Tap("RootUI/Cover/" + button);
			Assert.Contains(title, EngineStandIn.Host.Texts());
			Play.Tap(title.Substring(0, title.IndexOf("/Text")) + "/btnClose");
		}
		Play.Tap("RootUI/Cover/middle/btnPlay");
		// Only the four buttons under top/ are tapped again on the game screen.
		foreach ((string button, string title) in cover.Where(c => c.button.StartsWith("top/"))) {
			Play.Tap("RootUI/Game/" + button);
			Assert.Contains(title, EngineStandIn.Host.Texts());
			Play.Tap(title.Substring(0, title.IndexOf("/Text")) + "/btnClose");
		}
		Play.Tap("RootUI/Game/top/btnBank");
		// Row 0 of the coins bank sells 100 coins for $0.99.
		Assert.Equal("$0.99", Play.Text(Row(0) + "/right/Text"));
		Assert.Equal("100", Play.Text(Row(0) + "/Text"));
		Play.NoErrors();
	}

	[Fact]
	public void TooFewCoinsOpenTheNoCoinsBankWithWatchFirstAndBestPacksOnly() {
		// Ten coins are below the 60 that Reveal a letter costs, so confirming it opens the bank
		// instead.
		PlayWith("coins", 10);
		Play.TapPowerup(0);
		Play.Tap("RootUI/PrizeWindow/Popup_Content/btnCont");

		Assert.Equal("Watch a video or buy coins", Play.Text(Bank + "/Text2"));
		Assert.True(Play.Visible(Bank + "/btnWatch"));
		// In this bank only rows 0 and 1 show.
		Assert.Equal(new[] { true, true, false, false }, Enumerable.Range(0, 4).Select(i => Play.Visible(Row(i))));
		Assert.Equal(10, Play.Profile.coins);
		// Nothing is paid or used: the reveal still has 3 uses, one more than after the paid
		// reveal in PowerupTests.
		Assert.Equal(3, Play.Profile.GetPowerupById(Powerup.REVEAL_RANDOM_LETTER).numUse);
		Play.NoErrors();
	}

	[Fact]
	public void TooFewGemsOpenTheGemsBankTitledNoGems() {
		// Two gems are below the 5 that the wheel costs.
		PlayWith("gems", 2);
		Play.TapPowerup(3);

		Assert.Equal("No gems left: buy some", Play.Text(Bank + "/Text"));
		Assert.Equal("30", Play.Text(Row(1) + "/Text"));
		Assert.False(Play.Visible("RootUI/Wheel"));
		Play.NoErrors();
	}

	[Fact]
	public void AWatchedVideoPaysThePowerupAndRunsItASkippedOneOnlyEnablesTaps() {
		PlayWith("coins", 10);
		// The loop first tries a skipped video and then a finished one, with the bank reopened the
		// same way each time.
		foreach (UnityEngine.Advertisements.ShowResult result in new[] { UnityEngine.Advertisements.ShowResult.Skipped, UnityEngine.Advertisements.ShowResult.Finished }) {
			UnityEngine.Advertisements.Advertisement.TestResult = result;
			Play.TapPowerup(0);
			Play.Tap("RootUI/PrizeWindow/Popup_Content/btnCont");
			Play.Tap(Bank + "/btnWatch");
			// A skipped video gives taps back with no letter placed. A finished one starts the
			// reveal, which blocks one slot and keeps taps off while it runs.
			Assert.Equal(result == UnityEngine.Advertisements.ShowResult.Skipped, Event.CLICK_ENABLED);
			Assert.Equal(result == UnityEngine.Advertisements.ShowResult.Skipped ? 0 : 1, Play.Profile.wordKeys.Count(k => k.blocked));
		}

		Assert.False(Play.Visible(Bank));
		Assert.True(Play.Logged("rewarded video: Finished"));
		// The reveal was paid by the video, so the 10 coins are untouched.
		Assert.Equal(10, Play.Profile.coins);
		Assert.Equal(1, Play.Profile.wordKeys.Count(k => k.blocked));

		// Ten seconds later a second shortage opens the bank without the watch button, and row 2
		// shows as well.
		Play.Wait(10);
		Play.TapPowerup(0);
		Play.Tap("RootUI/PrizeWindow/Popup_Content/btnCont");
		Assert.False(Play.Visible(Bank + "/btnWatch"));
		Assert.Equal(new[] { true, true, true, false }, Enumerable.Range(0, 4).Select(i => Play.Visible(Row(i))));
		Play.NoErrors();
	}

	[Fact]
	public void AVideoPackCreditsItsCoinsUnlessTheAdIsSkippedOrFails() {
		Play.Start();
		// Only the Finished result may credit the video pack in row 2.
		foreach (UnityEngine.Advertisements.ShowResult result in new[] {
			UnityEngine.Advertisements.ShowResult.Skipped, UnityEngine.Advertisements.ShowResult.Failed, UnityEngine.Advertisements.ShowResult.Finished }) {
			UnityEngine.Advertisements.Advertisement.TestResult = result;
			Play.Tap("RootUI/Cover/top/btnBank");
			Play.Tap(Row(2) + "/bg");
			Play.Tap(Bank + "/btnClose");
		}
		// 220 is 20 above the 200 that a fresh profile holds by the other tests, so the one
		// finished video paid 20 and the skipped and failed ones paid nothing.
		Assert.Equal(220, Play.Profile.coins);
		Play.NoErrors();
	}

	[Fact]
	public void ACupOpensTheTrophyWithItsRowAndContinueShowsTheWinPanel() {
		Play.Start();
		Play.Tap("RootUI/Cover/middle/btnPlay");
		// Levels 1 and 2 are solved and continued, then solving level 3 wins the first cup.
		for (int level = 1; level < 3; level++) {
			Play.SolveLevel();
			Play.Tap("RootUI/Game/Win/animBtm/anim/btnContinue");
		}
		int gems = Play.Profile.gems;
		Play.SolveLevel();

		Assert.Equal(1, Play.Profile.numTasks);
		// The cup adds 2 and 3 gems to the count taken before the third solve.
		Assert.Equal(gems + 2 + 3, Play.Profile.gems);
		Assert.Equal("2 words of Animals", Play.Text("RootUI/TropheeWin/data/row (1)/Text"));
		// The trophy fills row (1) and leaves the first row hidden.
		Assert.False(Play.Visible("RootUI/TropheeWin/data/row"));
		Assert.Equal("1", Play.Text("RootUI/TropheeWin/cup/Text"));
		Assert.True(Play.Logged("play achievements"));
		// The trophy window comes before the win panel, which shows only after Continue.
		Assert.False(Play.Visible("RootUI/Game/Win"));
		Play.Tap("RootUI/TropheeWin/btnContinue");
		Assert.False(Play.Visible("RootUI/TropheeWin"));
		Assert.Equal("Level 3 solved", Play.Text("RootUI/Game/Win/animWin/Text"));
		Play.NoErrors();
	}

	[Fact]
	public void AchievementsShowTheLevelsAndTheCupsStillNeeded() {
		Play.Start();
		Play.Tap("RootUI/Cover/btnTasks");

		// With a fresh profile and no cups, the level is Beginner, 3 cups are needed and only the
		// first level icon is lit.
		Assert.Equal("Current level: Beginner", Play.Text("RootUI/Achievements/texts/text"));
		Assert.Equal("Next level: Apprentice", Play.Text("RootUI/Achievements/texts/text (1)"));
		Assert.Equal("Cups needed: 3", Play.Text("RootUI/Achievements/texts/text (2)"));
		Assert.Equal("0", Play.Text("RootUI/Achievements/cups"));
		Assert.Equal(new[] { true, false, false, false },
			Enumerable.Range(0, 4).Select(i => Play.Find(Play.Nth("RootUI/Achievements/items/level", i)).GetComponent<Image>().enabled));

		// With 1001 cups the level is Legend, no cups are needed, and the last level icon is lit.
		Play.EditSaved(p => p["numTasks"] = 1001);
		Play.Start(keepPrefs: true);
		Play.Tap("RootUI/Cover/btnTasks");
		Assert.Equal("Current level: Legend", Play.Text("RootUI/Achievements/texts/text"));
		Assert.Equal("Cups needed: 0", Play.Text("RootUI/Achievements/texts/text (2)"));
		Assert.True(Play.Find("RootUI/Achievements/items/level (3)").GetComponent<Image>().enabled);
		Play.NoErrors();
	}

	[Fact]
	public void SettingsTogglesAreSavedAndRateShowsOnceOnLevelOne() {
		Play.Start();
		Play.Tap("RootUI/Cover/top/btnSettings");
		// Host.Toggle flips the toggle. The stub Toggle starts on, so each flip turns a setting
		// off and calls its listeners.
		EngineStandIn.Host.Toggle("RootUI/Settings/btnMusic");
		EngineStandIn.Host.Toggle("RootUI/Settings/btnSound");

		Assert.False(Play.Find("bg_music").GetComponent<AudioSource>().enabled);
		Assert.False(Play.Profile.isSound);
		Play.Tap("RootUI/Settings/btnRate");
		// Assert.Single with a value requires exactly one matching log line.
		Assert.Single(EngineStandIn.Host.Log, "rate box shown");
		Play.Tap("RootUI/Settings/btnClose");
		Play.Tap("RootUI/Cover/top/btnSettings");
		// After the rate box has been shown once, reopening settings hides the rate button.
		Assert.False(Play.Visible("RootUI/Settings/btnRate"));

		// A restart with kept prefs checks that music, sound and the used rate offer were saved.
		Play.Start(keepPrefs: true);
		Assert.False(Play.Profile.isMusic);
		Assert.False(Play.Find("bg_music").GetComponent<AudioSource>().enabled);
		Play.Tap("RootUI/Cover/top/btnSettings");
		Assert.False(Play.Find("RootUI/Settings/btnSound").GetComponent<Toggle>().isOn);
		Assert.False(Play.Visible("RootUI/Settings/btnRate"));
		Assert.False(Play.Logged("play ping"));
		Play.NoErrors();
	}

	[Fact]
	public void TheCameraFollowsTheScreensAspect() {
		Play.Start();
		Camera cam = Play.Find("Camera").GetComponent<Camera>();

		// The aspect is 720 / 1280 = 0.5625 from the stub Screen. The size 1024 / 200 = 5.12
		// differs from the stub default of 5, so the game's code sets it.
		Assert.Equal(720f / 1280f, cam.aspect, 4);
		Assert.Equal(1024 / 200f, cam.orthographicSize, 4);
		Assert.Equal(new Rect(0, 0, 1, 1), cam.rect);
		Play.NoErrors();
	}

	[Fact]
	public void TheWheelsPointerSwingsAndTicksOnCollisions() {
		Play.Start();
		Play.Tap("RootUI/Cover/middle/btnPlay");
		Play.TapPowerup(3);
		Play.Wait(0.1f);
		// The peg is only a collider to pass as the message argument. It is created as a new root
		// object and never placed under the wheel.
		Collider2D peg = new GameObject("peg").AddComponent<Collider2D>();
		Transform tap = Play.Find("RootUI/Wheel/tap").transform;
		// At rest the pointer sits at -25 degrees. Entering a collision swings it to 30 within 1.1
		// seconds and logs "play ping", and leaving brings it back to -25.
		Assert.Equal(-25, tap.eulerAngles.z);

		EngineStandIn.Host.SendMessage("RootUI/Wheel/tap", "OnTriggerEnter2D", peg);
		Play.Wait(1.1f);
		Assert.Equal(30, tap.eulerAngles.z, 3);
		Assert.True(Play.Logged("play ping"));
		EngineStandIn.Host.SendMessage("RootUI/Wheel/tap", "OnTriggerExit2D", peg);
		Play.Wait(1.1f);
		Assert.Equal(-25, tap.eulerAngles.z, 3);
		Play.NoErrors();
	}
}
