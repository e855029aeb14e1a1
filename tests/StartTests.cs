/*
 * Checks the first start of a fresh profile and a restart that reloads saved progress. Play.Start
 * without keepPrefs gives default values and a cover screen. Start with keepPrefs must restore the
 * level, coins, current word and partly typed letters.
 */
using System.Linq;
using UnityEngine.UI;
using Xunit;

public class StartTests {
	[Fact]
	public void StartShowsTheCoverOfLevelOneAndReachesTheServices() {
		Play.Start();

		// A fresh profile is at level 1 with 200 coins and 10 gems.
		Assert.Equal("1", Play.Text("RootUI/Cover/middle/TxLevel/Text"));
		Assert.Equal("200", Play.Text("RootUI/Cover/top/btnBank/Text"));
		Assert.Equal("10", Play.Text("RootUI/Cover/top/btnGems/Text"));
		Assert.Equal("Play", Play.Text("RootUI/Cover/middle/btnPlay/Text"));
		for (int i = 0; i < 4; i++) {
			Assert.NotNull(Play.Find(Play.Nth("RootUI/Cover/middle/pics/Pic", i)).GetComponent<Image>().sprite);
		}
		Assert.False(Play.Visible("RootUI/Game"));
		Assert.True(Play.Visible("RootUI/Cover/middle/window"));
		Assert.True(Play.Logged("banner shown: smart banner at Bottom"));
		// The store price and the more-games data show that the online services were reached at
		// start.
		Assert.Equal("$0.99", App.Instance.bankCoinsItems[1].price);
		Assert.Equal("https://games.example/more", App.Instance.moreGamesUrl);
		Assert.NotNull(App.Instance.moreGamesTexture);
		Play.NoErrors();
	}

	[Fact]
	public void ASecondStartComesBackWithTheSavedProgress() {
		Play.Start();
		Play.Tap("RootUI/Cover/middle/btnPlay");
		Play.SolveLevel();
		Play.Tap("RootUI/Game/Win/animBtm/anim/btnContinue");
		string word = Play.Profile.crrWord.title;
		// Only the first two letters are entered, leaving the word part-filled.
		Play.TapLetters(word.Substring(0, 2));
		int coins = Play.Profile.coins;

		Play.Start(keepPrefs: true);

		Assert.Equal(2, Play.Profile.level);
		Assert.Equal(coins, Play.Profile.coins);
		Assert.Equal("2", Play.Text("RootUI/Cover/middle/TxLevel/Text"));
		Assert.Equal(coins.ToString(), Play.Text("RootUI/Cover/top/btnBank/Text"));
		Assert.Equal(word, Play.Profile.crrWord.title);
		// The two typed letters are restored in the first keys, and every other key is empty.
		Assert.Equal(word.Substring(0, 2), Play.Profile.wordKeys[0].letter + Play.Profile.wordKeys[1].letter);
		Assert.All(Play.Profile.wordKeys.Skip(2), k => Assert.Equal("", k.letter));
		Play.NoErrors();
	}
}
