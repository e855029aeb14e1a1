/*
 * Tests of the game's online services: Facebook login and profile sync, store purchases, ads
 * removal, sharing and screenshot upload. Login is driven by putting an id in the FB_USER_ID
 * environment variable before tapping the Facebook button. Purchases go through only after
 * Store.AnswerPaid is set. Dispose resets both after each test, so the next test starts unpaid and
 * without an id.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class ServiceTests : IDisposable {
	const string Bank = "RootUI/Bank/items/row";
	/// <summary>
	/// Bottom panel of the win animation, which holds the continue and package buttons.
	/// </summary>
	const string Anim = "RootUI/Game/Win/animBtm/anim";

	/// <summary>
	/// xUnit calls Dispose after every test, so the static store flag and the environment id do not
	/// carry over into other tests.
	/// </summary>
	public void Dispose() {
		Store.AnswerPaid = false;
		Environment.SetEnvironmentVariable("FB_USER_ID", null);
	}

	/// <summary>
	/// The 0.2 s wait gives the login time to complete before the caller asserts on its result.
	/// </summary>
	static void Login(string id) {
		Environment.SetEnvironmentVariable("FB_USER_ID", id);
		Play.Tap("RootUI/Cover/btnFacebook");
		Play.Wait(0.2f);
	}

	[Fact]
	public void LoginGivesGemsHidesTheButtonAndAFailedOneShowsTheError() {
		Play.Start();
		// A blank id fails: the error text shows, the button stays visible and gems stay at 10.
		Login(" ");
		Assert.Equal("facebook connect error", Play.Text("RootUI/Cover/Text"));
		Assert.True(Play.Visible("RootUI/Cover/btnFacebook"));
		Assert.Equal(10, Play.Profile.gems);

		// A successful login adds 5 gems (10 to 15) and hides the button.
		Login("2001");
		Assert.Equal(15, Play.Profile.gems);
		Assert.Equal("2001", Play.Profile.facebookID);
		Assert.False(Play.Visible("RootUI/Cover/btnFacebook"));
		Assert.Equal("Sync.RESPONSE, ", Play.Text("RootUI/Cover/Text"));
		Play.NoErrors();
	}

	[Fact]
	public void AProfileSyncedUnderAFacebookIdComesBackOnAnotherDevice() {
		// Appending the current ticks gives each run its own id, so a profile stored by an earlier
		// run cannot affect this one.
		string id = "3" + DateTime.UtcNow.Ticks;
		Play.Start();
		Login(id);
		Play.Tap("RootUI/Cover/middle/btnPlay");
		Play.SolveLevel();
		Play.Wait(5.5f);

		// A start without keepPrefs acts as a new device: the level is back to 1 until the login
		// brings back the synced profile.
		Play.Start();
		Assert.Equal(1, Play.Profile.level);
		Login(id);
		Assert.Equal(2, Play.Profile.level);
		Assert.Equal(203, Play.Profile.coins);
		Assert.Equal(15, Play.Profile.gems);
		Assert.Equal("2", Play.Text("RootUI/Cover/middle/TxLevel/Text"));

		Play.Start();
		// A local saved level of 5 is higher than the synced 2, and after login the local value is
		// kept.
		Play.EditSaved(p => p["level"] = 5);
		Play.Start(keepPrefs: true);
		Login(id);
		Assert.Equal(5, Play.Profile.level);
		Play.NoErrors();
	}

	[Fact]
	public void AServerThatDoesNotAnswerLeadsToTheTimeOutAfterFifteenSecondsAndKeepsItsProfile() {
		string id = "4" + DateTime.UtcNow.Ticks;
		Play.Start();
		Login(id);
		Play.Tap("RootUI/Cover/middle/btnPlay");
		Play.SolveLevel();
		Play.Wait(5.5f);
		// Port 0 takes any free loopback port. The listener is never read from, so requests to it
		// get no answer.
		TcpListener silent = new TcpListener(IPAddress.Loopback, 0);
		silent.Start();
		string server = Environment.GetEnvironmentVariable("WWW_SERVER");
		Environment.SetEnvironmentVariable("WWW_SERVER", "http://127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port);
		try {
			Play.Start();
			Login(id);
			// The UI stays hidden while the sync waits. It is still hidden at 14.5 s, and the
			// time-out text appears after 15.5 s in total.
			Assert.False(Play.Visible("RootUI"));
			Play.Wait(14.5f);
			Assert.False(Play.Visible("RootUI"));
			Play.Wait(1);
			Assert.Equal("Sync.TIME_OUT, ", Play.Text("RootUI/Cover/Text"));
		} finally {
			// The original server is restored even if an assert fails, so that later tests reach
			// the real one.
			Environment.SetEnvironmentVariable("WWW_SERVER", server);
			silent.Stop();
		}
		Play.Wait(6);
		Play.Start();
		Login(id);
		// After the time-out, a fresh device still gets level 2, so the unanswered sync did not
		// replace the stored profile.
		Assert.Equal(2, Play.Profile.level);
	}

	[Fact]
	public void APackIsCreditedOnlyWhenTheStoreAnswersPaid() {
		Play.Start();
		Play.Tap("RootUI/Cover/top/btnBank");
		Play.Tap(Bank + "/bg");
		// The first tap is unpaid: the store logs it and coins stay at 200.
		Assert.True(Play.Logged("store: purchase coins_100 not paid"));
		Assert.Equal(200, Play.Profile.coins);

		Store.AnswerPaid = true;
		Play.Tap(Bank + "/bg");
		// The paid coin pack adds 100 coins, and the bank button shows the new total.
		Assert.Equal(300, Play.Profile.coins);
		Assert.Equal("300", Play.Text("RootUI/Cover/top/btnBank/Text"));
		Play.Tap("RootUI/Bank/btnClose");
		Play.Tap("RootUI/Cover/top/btnGems");
		Play.Tap(Play.Nth(Bank, 1) + "/best_bg");
		// The gem pack takes gems from 10 to 40.
		Assert.Equal(40, Play.Profile.gems);
		Play.NoErrors();
	}

	[Fact]
	public void PaidRemoveAdsIsSavedDestroysTheBannerAndHidesItsButtons() {
		Play.Start();
		Play.Tap("RootUI/Cover/top/btnSettings");
		Play.Tap("RootUI/Settings/btnRemoveAds");
		Assert.False(Play.Profile.removeAds);

		Store.AnswerPaid = true;
		Play.Tap("RootUI/Settings/btnRemoveAds");
		Assert.True(Play.Profile.removeAds);
		Assert.True(Play.Logged("banner destroyed: smart banner at Bottom"));
		Assert.False(Play.Visible("RootUI/Settings/btnRemoveAds"));
		Play.Tap("RootUI/Settings/btnClose");

		// After a restart, removeAds is read back from the saved profile, no banner is shown and
		// the bank hides one of its rows.
		Play.Start(keepPrefs: true);
		Assert.True(Play.Profile.removeAds);
		Assert.False(Play.Logged("banner shown: smart banner at Bottom"));
		Play.Tap("RootUI/Cover/top/btnBank");
		Assert.False(Play.Visible(Play.Nth(Bank, 3)));
		Play.NoErrors();
	}

	[Fact]
	public void PaidDoubleCoinsFromTheTrophyDoublesTheNextWins() {
		Play.Start();
		Play.Tap("RootUI/Cover/middle/btnPlay");
		// Levels 1 and 2 are solved and continued. The third solve opens the trophy window with
		// the double offer.
		for (int level = 1; level < 3; level++) {
			Play.SolveLevel();
			Play.Tap(Anim + "/btnContinue");
		}
		Play.SolveLevel();
		Store.AnswerPaid = true;
		Play.Tap("RootUI/TropheeWin/btnDouble");

		Assert.True(Play.Profile.isDouble);
		Assert.False(Play.Visible("RootUI/TropheeWin/btnDouble"));
		Play.Tap("RootUI/TropheeWin/btnContinue");
		Play.Tap(Anim + "/btnContinue");
		int coins = Play.Profile.coins;
		Play.TapPowerup(4);
		Play.Tap("RootUI/PrizeWindow/Popup_Content/btnCont");
		// Power-up 4 costs 30 coins.
		Assert.Equal(coins - 30, Play.Profile.coins);
		Play.Tap("RootUI/Domain/Popup_Content/btnCont");
		coins = Play.Profile.coins;
		Play.SolveLevel();
		// A solved level pays 3 coins, doubled to 6, and the win animation shows 6.
		Assert.Equal(coins + 2 * 3, Play.Profile.coins);
		Play.Tap("RootUI/TropheeWin/btnContinue");
		Assert.Equal("6", Play.Text("RootUI/Game/Win/animCoins/coins/Text"));
		Play.NoErrors();
	}

	[Fact]
	public void APaidSkipRevealsTheWordAndWinsTheLevel() {
		Play.Start();
		Play.Tap("RootUI/Cover/middle/btnPlay");
		Play.Tap("RootUI/Game/btnSkip");
		Assert.Equal("$0.99", Play.Text("RootUI/SkipLevel/price"));
		Play.Tap("RootUI/SkipLevel/btnBuy");
		// Without payment, the skip leaves the level at 1.
		Assert.Equal(1, Play.Profile.level);

		Store.AnswerPaid = true;
		Play.Tap("RootUI/Game/btnSkip");
		Play.Tap("RootUI/SkipLevel/btnBuy");
		Play.Wait(0.2f);
		Assert.Equal(2, Play.Profile.level);
		Assert.Equal("Level 1 solved", Play.Text("RootUI/Game/Win/animWin/Text"));
		// The three letter slots of the win screen are joined to read the revealed word.
		Assert.Equal("CAT", string.Concat(Enumerable.Range(0, 3).Select(i => Play.Text(Play.Nth("RootUI/Game/Win/animLetters/letters/slot", i) + "/Text"))));

		Play.Tap(Anim + "/btnContinue");
		Play.TapPowerup(5);
		Play.Tap("RootUI/PrizeWindow/Popup_Content/btnCont");
		Play.Tap("RootUI/Game/middle/letters/slot (1)");
		Play.Tap("RootUI/Game/btnSkip");
		Play.Tap("RootUI/SkipLevel/btnBuy");
		Play.Wait(0.2f);
		Assert.Equal(3, Play.Profile.level);
		Play.NoErrors();
	}

	[Fact]
	public void TheExtraPackageIsBoughtAsItsKindSays() {
		Play.Start();
		Play.Tap("RootUI/Cover/middle/btnPlay");
		Play.SolveLevel();
		Image package = Play.Find(Anim + "/btnPackage").GetComponent<Image>();
		// The offered package is found by matching its sprite's texture name against
		// "extra_packages/" plus each package icon.
		BankItem item = App.Instance.extraPackages.First(p => "extra_packages/" + p.icon == package.sprite.texture.name);
		// The log is cleared so that the check below only sees lines written by the tap.
		EngineStandIn.Host.Log.Clear();
		int coins = Play.Profile.coins;
		Play.Tap(Anim + "/btnPackage");

		// The expected log line depends on the package kind: a rewarded video, a Facebook share,
		// or otherwise a store purchase, which stays unpaid here.
		string expected = item.isvideo ? "rewarded video: Finished" : item.share ? "facebook share: Four pictures, one word | Can you guess the word? | https://share.example/word-game"
			: "store: purchase " + item.android_id + " not paid";
		Assert.Contains(expected, EngineStandIn.Host.Log);
		// Only the video kind adds the package's coins. Otherwise the coin total is unchanged.
		Assert.Equal(coins + item.coins * (item.isvideo ? 1 : 0), Play.Profile.coins);
		Play.NoErrors();
	}

	[Fact]
	public void ShareGivesGemsOnceAndInviteGivesCoins() {
		Play.Start();
		Play.Tap("RootUI/Cover/top/btnSettings");
		Assert.Equal("5", Play.Text("RootUI/Settings/btnShare/Text"));
		Play.Tap("RootUI/Settings/btnShare");
		Play.Tap("RootUI/Settings/btnInvite");

		// Share adds 5 gems (10 to 15) and invite adds 20 coins (200 to 220).
		Assert.Equal(15, Play.Profile.gems);
		Assert.Equal(220, Play.Profile.coins);
		Assert.False(Play.Profile.canShowShare);
		Play.Tap("RootUI/Settings/btnClose");
		Play.Tap("RootUI/Cover/top/btnSettings");
		Assert.False(Play.Visible("RootUI/Settings/btnShare"));
		Play.Tap("RootUI/Settings/btnClose");
		Play.Tap("RootUI/Cover/top/btnGems");
		Assert.False(Play.Visible(Play.Nth(Bank, 2)));
		Play.NoErrors();
	}

	[Fact]
	public async System.Threading.Tasks.Task AScreenshotIsUploadedAndItsLinkShared() {
		Play.Start();
		Play.Tap("RootUI/Cover/middle/btnPlay");
		Play.Tap("RootUI/Game/btnShare");
		Assert.Equal("Ask your friends", Play.Text("RootUI/Ask/Text"));
		Assert.NotNull(Play.Find("RootUI/Ask/pics/Pic (3)/src").GetComponent<Image>().sprite);
		Play.Tap("RootUI/Ask/btnCont");
		Play.Wait(0.2f);

		string line = EngineStandIn.Host.Log.Single(l => l.StartsWith("facebook share: Help me!"));
		// The link is the text after the last "| " in the share line.
		string link = line.Substring(line.LastIndexOf("| ") + 2);
		byte[] png = await new System.Net.Http.HttpClient().GetByteArrayAsync(link);
		// The first four bytes are the PNG signature. Bytes 20–23 hold the IHDR height as a
		// big-endian integer, which must be 1280.
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, png.Take(4));
		Assert.Equal(1280, (png[20] << 24) | (png[21] << 16) | (png[22] << 8) | png[23]);

		Play.Tap("RootUI/Game/top/btnAchievements");
		Play.Tap("RootUI/Achievements/btnShare");
		Play.Wait(0.2f);
		// The achievements share points at a server on the loopback address.
		Assert.Contains(EngineStandIn.Host.Log, l => l.StartsWith("facebook share: My cups | Look how far I got. | http://127.0.0.1:"));
		Play.NoErrors();
	}
}
