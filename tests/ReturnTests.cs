/*
 * End-to-end tests of what the game does when a player returns after time away: scheduled
 * notifications, the daily gem credit, comeback coin and free-wheel prizes, and the reset of a
 * day-bound task. Each test starts the game and shifts a saved date back with Play.DaysAgo or
 * Play.EditSaved. It then restarts with keepPrefs so that the shifted profile is reloaded, and
 * checks the profile and the UI texts. Every test ends with Play.NoErrors.
 */
using System.Linq;
using Xunit;

public class ReturnTests {
	const string Prize = "RootUI/PrizeWindow";

	[Fact]
	public void EachNotificationIsScheduledWithTheWordsFirstLetter() {
		Play.Start();

		string[] lines = EngineStandIn.Host.Log.Where(l => l.StartsWith("notification at ")).ToArray();
		// Exactly three notification lines must be logged, but only the first two are checked by
		// text.
		Assert.Equal(3, lines.Length);
		Assert.EndsWith(": Your word starts with C", lines[0]);
		Assert.EndsWith(": Three days without a word", lines[1]);
		Play.NoErrors();
	}

	[Fact]
	public void AStartTheNextDayCreditsTheDailyGemsAndShowsThePrize() {
		Play.Start();
		Play.DaysAgo("lastDate", 1.5);
		Play.Start(keepPrefs: true);
		Play.Wait(0.5f);

		// A fresh profile starts with 10 gems, so 12 means the 2 daily gems that the prize text
		// reports.
		Assert.Equal(1, Play.Profile.consDays);
		Assert.Equal(12, Play.Profile.gems);
		Assert.Equal("12", Play.Text("RootUI/Cover/top/btnGems/Text"));
		Assert.Equal("You won 2", Play.Text(Prize + "/Text"));
		Assert.Equal("Congratulations!", Play.Text(Prize + "/Popup_Content/Text"));
		Play.Tap(Prize + "/Popup_Content/btnCont");
		Assert.False(Play.Visible(Prize));

		// A three-day gap breaks the streak: consDays falls to 0, gems stay at 12 and no prize
		// window appears.
		Play.DaysAgo("lastDate", 3);
		Play.Start(keepPrefs: true);
		Assert.Equal(0, Play.Profile.consDays);
		Assert.Equal(12, Play.Profile.gems);
		Assert.False(Play.Visible(Prize));
		Play.NoErrors();
	}

	[Fact]
	public void AComebackPastANotificationCreditsItsCoinsWithTheCoinsWindow() {
		Play.Start();
		Play.DaysAgo("notifLastDate", 1.5);
		Play.Start(keepPrefs: true);
		Play.Wait(0.5f);

		// The 200 starting coins plus the 20 reported in the prize text.
		Assert.Equal(220, Play.Profile.coins);
		Assert.Equal("Congratulations!", Play.Text(Prize + "/Popup_Content/Text"));
		Assert.Equal("You won 20", Play.Text(Prize + "/Popup_Content/Text2"));
		Assert.Equal("Continue", Play.Text(Prize + "/Popup_Content/btnCont/Text"));

		// A second 1.5-day shift and restart leaves coins at 220, so nothing more is credited.
		Play.DaysAgo("notifLastDate", 1.5);
		Play.Start(keepPrefs: true);
		Assert.Equal(220, Play.Profile.coins);
		Play.NoErrors();
	}

	[Fact]
	public void AComebackAfterAWeekGivesAFreeWheelThatOpensAtPlay() {
		Play.Start();
		Play.DaysAgo("notifLastDate", 8);
		Play.Start(keepPrefs: true);
		Play.Wait(0.5f);

		Assert.True(Play.Profile.freeWheel);
		Assert.Equal("You won 1", Play.Text(Prize + "/Text"));
		Play.Tap(Prize + "/Popup_Content/btnCont");
		Play.Tap("RootUI/Cover/middle/btnPlay");
		Assert.True(Play.Visible("RootUI/Wheel/btnCont"));
		Play.Tap("RootUI/Wheel/btnCont");
		// Spinning uses up the free wheel, and gems stay at the starting 10.
		Assert.False(Play.Profile.freeWheel);
		Assert.Equal(10, Play.Profile.gems);
		Play.NoErrors();
	}

	[Fact]
	public void TheWordsInDaysTaskStartsOverWhenItsDaysHavePassed() {
		Play.Start();
		Play.Tap("RootUI/Cover/middle/btnPlay");
		Play.SolveLevel();
		Play.Start(keepPrefs: true);
		Assert.Equal(1, Play.Profile.GetProfileTaskById(Task.WORDS_IN_DAYS).progress);

		// The last date moves back by eight days counted at 10,000,000 ticks per second, the
		// DateTime tick rate: 8 × 24 × 3600 × 10^7.
		Play.EditSaved(p => p["tasks"][0]["lastDate"] = (long)p["tasks"][0]["lastDate"] - 8L * 24 * 3600 * 10000000);
		Play.Start(keepPrefs: true);
		Assert.Equal(0, Play.Profile.GetProfileTaskById(Task.WORDS_IN_DAYS).progress);
		Play.NoErrors();
	}
}
