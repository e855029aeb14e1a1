/*
 * Plays the first levels through the UI: opening the game screen, moving letters between keys and
 * slots, winning with the right word and being locked out for a short time after a wrong one. Each
 * test begins with a fresh profile through Play.Start, taps paths under RootUI, reads back texts,
 * visibility and the live profile, and ends by asserting that no errors were logged. The first
 * word is CAT and the second is ICECREAM.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayingTests {
	const string Slot = "RootUI/Game/middle/letters/slot";

	static string Key(int i) {
		return Play.Nth("RootUI/Game/keys/key", i) + "/Button";
	}

	[Fact]
	public void PlayOpensTheGameScreenWithTheWordsKeysAndSlots() {
		Play.Start();
		Play.Tap("RootUI/Cover/middle/btnPlay");

		Assert.False(Play.Visible("RootUI/Cover"));
		Assert.True(Play.Visible("RootUI/Game"));
		// The four pictures are named Pic, Pic (1), Pic (2) and Pic (3), as built by Play.Nth.
		for (int i = 0; i < 4; i++) {
			Assert.NotNull(Play.Find(Play.Nth("RootUI/Game/TopTop/pics/Pic", i) + "/src").GetComponent<Image>().sprite);
		}
		// The twelve key labels are joined into one string, so each letter of CAT only has to
		// appear on some key.
		string keys = string.Concat(Enumerable.Range(0, 12).Select(i => Play.Text(Key(i) + "/Text")));
		Assert.All("CAT", c => Assert.Contains(c, keys));
		// Only as many of the ten slots show as the word has letters: three for CAT.
		Assert.Equal(3, Enumerable.Range(0, 10).Count(i => Play.Visible(Play.Nth(Slot, i))));
		Assert.True(Play.Logged("analytics screen: Level 1"));
		Play.NoErrors();
	}

	[Fact]
	public void AWordWithASpaceIsLaidOutInTwoRows() {
		Play.Start();
		Play.Tap("RootUI/Cover/middle/btnPlay");
		Play.SolveLevel();
		Play.Tap("RootUI/Game/Win/animBtm/anim/btnContinue");

		Assert.Equal("ICECREAM", Play.Profile.crrWord.title);
		float[] rows = Enumerable.Range(0, 8).Select(i => Play.Find(Play.Nth(Slot, i)).GetComponent<RectTransform>().anchoredPosition.y).ToArray();
		Assert.Equal(2, rows.Distinct().Count());
		// rows[0] is the row of slot 0. Three slots share it and the other five share the second
		// row, so the eight letters split 3 and 5.
		Assert.Equal(3, rows.Count(y => y == rows[0]));
		Assert.False(Play.Visible(Play.Nth(Slot, 8)));

		FlexibleGrid grid = Play.Find("RootUI/Game/middle/letters").GetComponent<FlexibleGrid>();
		// After Refresh lays the slots out again on two rows of six, slot (9), which a single word
		// of up to ten letters leaves hidden, shows.
		grid.rows = new[] { 6, 6 };
		grid.Refresh();
		Assert.True(Play.Visible(Play.Nth(Slot, 9)));
		Play.NoErrors();
	}

	[Fact]
	public void TappedKeysFillTheSlotsAndATappedSlotGivesItsLetterBack() {
		Play.Start();
		Play.Tap("RootUI/Cover/middle/btnPlay");
		// The index into Profile.keys is the same i that names the key object, so Key(key) taps
		// the key holding C.
		int key = System.Array.FindIndex(Play.Profile.keys, k => k.letter == "C");

		Play.Tap(Key(key));

		Assert.Equal("C", Play.Text(Slot + "/Text"));
		Assert.False(Play.Visible(Key(key)));
		Play.Tap(Slot);
		Assert.False(Play.Visible(Slot + "/Text"));
		Assert.True(Play.Visible(Key(key)));
		// A slot with no letter holds the empty string, not null.
		Assert.Equal("", Play.Profile.wordKeys[0].letter);
		Play.NoErrors();
	}

	[Fact]
	public void TheRightWordWinsTheLevelAndContinueOpensTheNext() {
		Play.Start();
		Play.Tap("RootUI/Cover/middle/btnPlay");

		Play.SolveLevel();

		Assert.Equal("Level 1 solved", Play.Text("RootUI/Game/Win/animWin/Text"));
		Assert.Equal("3", Play.Text("RootUI/Game/Win/animCoins/coins/Text"));
		// The reward shown is 3, so 203 means the level began at 200 coins.
		Assert.Equal(203, Play.Profile.coins);
		Assert.Equal(2, Play.Profile.level);
		Assert.True(Play.Logged("banner destroyed: smart banner at Bottom"));
		// About 2.5 seconds after the win the coin animation holds spawned children, and by 5.5
		// seconds all of them are removed.
		Play.Wait(2.5f);
		Assert.NotEqual(0, Play.Find("RootUI/Game/Win/CoinAnim").transform.childCount);
		Play.Wait(3);
		Assert.Equal(0, Play.Find("RootUI/Game/Win/CoinAnim").transform.childCount);

		// The log is cleared so the banner and analytics lines below can only come from the tap on
		// Continue.
		EngineStandIn.Host.Log.Clear();
		Play.Tap("RootUI/Game/Win/animBtm/anim/btnContinue");

		Assert.False(Play.Visible("RootUI/Game/Win"));
		string keys = string.Concat(Enumerable.Range(0, 12).Select(i => Play.Text(Key(i) + "/Text")));
		Assert.All("ICECREAM", c => Assert.Contains(c, keys));
		Assert.True(Play.Logged("banner shown: smart banner at Bottom"));
		Assert.True(Play.Logged("analytics screen: Level 2"));
		Play.NoErrors();
	}

	[Fact]
	public void AWrongWordIsMarkedAndTapsWorkAgainTwoSecondsLater() {
		Play.Start();
		Play.Tap("RootUI/Cover/middle/btnPlay");

		Play.TapLetters("TAC");

		Assert.True(Play.Visible(Slot + "/wrong"));
		Assert.True(Play.Logged("play wrong"));
		Assert.False(Play.Visible("RootUI/Game/Win"));
		// This tap falls inside the lock after a wrong word, so slot 0 keeps its T.
		Play.Tap(Slot);
		Assert.Equal("T", Play.Profile.wordKeys[0].letter);
		// After 2.1 seconds the wrong mark is gone and the next tap on the slot empties it again.
		Play.Wait(2.1f);
		Assert.False(Play.Visible(Slot + "/wrong"));
		Play.Tap(Slot);
		Assert.Equal("", Play.Profile.wordKeys[0].letter);
		Assert.Equal(1, Play.Profile.level);
		Play.NoErrors();
	}
}
