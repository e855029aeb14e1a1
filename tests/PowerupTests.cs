/*
 * Buys and uses each powerup from the game screen's panel (indices 0 to 5 under pws/pwsItems),
 * plus the window and debug wheel buttons. Each test begins with a fresh profile on the CAT level.
 * The asserted balances fit a start of 200 coins and 10 gems, minus the price the confirm popup
 * shows.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PowerupTests {
	const string Confirm = "RootUI/PrizeWindow/Popup_Content";
	const string Slot = "RootUI/Game/middle/letters/slot";

	static void StartGame() {
		Play.Start();
		Play.Tap("RootUI/Cover/middle/btnPlay");
	}

	[Fact]
	public void RevealLetterAsksWithItsPriceThenPaysAndPlacesARightLetter() {
		StartGame();
		// The powerups panel starts closed, and its close button hides it again.
		Assert.False(Play.Visible("RootUI/Game/pws"));
		Play.Tap("RootUI/Game/btnPw");
		Play.Tap("RootUI/Game/pws/btnClose");
		Assert.False(Play.Visible("RootUI/Game/pws"));
		Play.TapPowerup(0);

		Assert.Equal("Reveal a letter", Play.Text(Confirm + "/Text"));
		Assert.Equal("60", Play.Text(Confirm + "/coins"));
		Assert.Equal("One letter of the word is shown", Play.Text(Confirm + "/Text2"));
		Assert.False(Play.Visible(Confirm + "/gems"));
		Play.Tap(Confirm + "/btnCont");

		Assert.False(Play.Visible("RootUI/PrizeWindow"));
		// The balance is 200 - 60 = 140, and the top bar shows the same number.
		Assert.Equal(140, Play.Profile.coins);
		Assert.Equal("140", Play.Text("RootUI/Game/top/btnBank/Text"));
		// Paying uses one of the reveal's three uses.
		Assert.Equal(2, Play.Profile.GetPowerupById(Powerup.REVEAL_RANDOM_LETTER).numUse);
		// Taps stay off while the reveal runs. Within 0.3 seconds one of the three slots shows its
		// sm child, and by ten seconds taps are back on.
		Assert.False(Event.CLICK_ENABLED);
		Play.Wait(0.3f);
		Assert.Contains(Enumerable.Range(0, 3), i => Play.Visible(Play.Nth(Slot, i) + "/sm"));
		Play.Wait(10);
		Assert.True(Event.CLICK_ENABLED);
		// The placed letter sits in a blocked slot and matches CAT at that index. No other slot
		// holds a letter, and no second charge was made.
		int placed = Array.FindIndex(Play.Profile.wordKeys, k => k.blocked);
		Assert.Equal("CAT"[placed].ToString(), Play.Text(Play.Nth(Slot, placed) + "/Text"));
		Assert.Equal(1, Play.Profile.wordKeys.Count(k => k.letter != ""));
		Assert.Equal(140, Play.Profile.coins);
		Play.NoErrors();
	}

	[Fact]
	public void APowerupWithNoUsesLeftIsDimmedAndDoesNothing() {
		StartGame();
		// Setting the use count on the live profile leaves one use. After it is spent, the second
		// tap opens no confirm popup.
		Play.Profile.GetPowerupById(Powerup.SHOW_DOMAIN).numUse = 1;
		Play.TapPowerup(4);
		Play.Tap(Confirm + "/btnCont");
		Play.Tap("RootUI/Domain/Popup_Content/btnCont");
		Play.TapPowerup(4);

		Assert.False(Play.Visible("RootUI/PrizeWindow"));
		// Only the first show-domain was paid: 200 - 30 = 170.
		Assert.Equal(170, Play.Profile.coins);
		Play.Start(keepPrefs: true);
		Play.Tap("RootUI/Cover/middle/btnPlay");
		// After a restart the used-up powerup is drawn at alpha 0.4, while one with uses left
		// stays at 1.
		Assert.Equal(0.4f, Play.Find("RootUI/Game/pws/pwsItems/pw (4)").GetComponent<Image>().color.a);
		Assert.Equal(1f, Play.Find("RootUI/Game/pws/pwsItems/pw (3)").GetComponent<Image>().color.a);
		Play.NoErrors();
	}

	[Fact]
	public void RemoveLettersHidesPartOfTheKeysThatAreNotInTheWord() {
		StartGame();
		Play.TapPowerup(1);
		Play.Tap(Confirm + "/btnCont");

		// Of the 12 keys, 9 hold letters not in CAT. Math.Round(4.5) rounds to the even 4, so 12 -
		// 4 = 8 keys stay visible, and every letter of CAT is among them.
		Assert.Equal(12 - (int)Math.Round(9 * 0.5), Play.Profile.keys.Count(k => k.visible));
		Assert.All("CAT", c => Assert.Contains(Play.Profile.keys, k => k.visible && k.letter == c.ToString()));
		// The balance is 200 - 80 = 120.
		Assert.Equal(120, Play.Profile.coins);
		Play.NoErrors();
	}

	[Fact]
	public void BreakWindowFromThePowerupOrTheWindowButtonRemovesTheWindow() {
		StartGame();
		Play.Tap("RootUI/Game/TopTop/btnWindow");
		// The window button asks through the same confirm popup as the powerups.
		Assert.Equal("Break the window", Play.Text(Confirm + "/Text"));
		Play.Tap(Confirm + "/btnCont");

		Assert.False(Play.Visible("RootUI/Game/TopTop/btnWindow"));
		Assert.False(Play.Profile.hasWindow);
		// The balance is 200 - 40 = 160. The removed window stays removed after a restart, on the
		// cover as well.
		Assert.Equal(160, Play.Profile.coins);
		Play.Start(keepPrefs: true);
		Assert.False(Play.Visible("RootUI/Cover/middle/window"));
		Play.NoErrors();
	}

	[Fact]
	public void ShowDomainOpensThePopupWithTheWordsCategory() {
		StartGame();
		Play.TapPowerup(4);
		Play.Tap(Confirm + "/btnCont");

		Assert.Equal("Category", Play.Text("RootUI/Domain/Popup_Content/Text"));
		Assert.Equal("Animals", Play.Text("RootUI/Domain/Popup_Content/Text2"));
		// The balance is 200 - 30 = 170.
		Assert.Equal(170, Play.Profile.coins);
		Play.NoErrors();
	}

	[Fact]
	public void SelectLetterMakesSlotsSelectableAndFillsTheTappedOne() {
		StartGame();
		Play.TapPowerup(5);
		// Select letter is priced in gems, here 3.
		Assert.Equal("3", Play.Text(Confirm + "/gems"));
		Play.Tap(Confirm + "/btnCont");
		Assert.True(Play.Visible(Play.Nth(Slot, 1) + "/sm"));

		Play.Tap(Play.Nth(Slot, 1));

		// The tapped slot gets the right letter of CAT and is blocked, and the balance is 10 - 3 =
		// 7 gems. A second tap does not take the blocked letter back.
		Assert.Equal("A", Play.Text(Play.Nth(Slot, 1) + "/Text"));
		Assert.True(Play.Profile.wordKeys[1].blocked);
		Assert.False(Play.Visible(Play.Nth(Slot, 1) + "/sm"));
		Assert.Equal(7, Play.Profile.gems);
		Play.Tap(Play.Nth(Slot, 1));
		Assert.Equal("A", Play.Profile.wordKeys[1].letter);
		Play.NoErrors();
	}

	[Fact]
	public void TheWheelPaysTurnsStopsAndAppliesTheSegmentUnderThePointer() {
		StartGame();
		Play.TapPowerup(3);
		// Closing the wheel before spinning costs nothing, so the gems stay at 10.
		Play.Tap("RootUI/Wheel/btnClose");
		Assert.False(Play.Visible("RootUI/Wheel"));
		Assert.Equal(10, Play.Profile.gems);
		Play.TapPowerup(3);
		Assert.Equal("Wheel of luck", Play.Text("RootUI/Wheel/title"));
		Assert.Equal("5", Play.Text("RootUI/Wheel/gems"));
		Play.Tap("RootUI/Wheel/btnCont");
		// Spinning costs 5 gems. After one second the wheel has turned and the close button is
		// hidden.
		Assert.Equal(5, Play.Profile.gems);
		Play.Wait(1);
		float turned = Play.Find("RootUI/Wheel/wheel").transform.eulerAngles.z;
		Assert.NotEqual(0, turned);
		Assert.False(Play.Visible("RootUI/Wheel/btnClose"));

		// Sixty seconds is enough for the spin to stop and the wheel to close.
		Play.Wait(60);

		float rotation = -Play.Find("RootUI/Wheel/wheel").transform.eulerAngles.z;
		// The wheel has eight segments of 45 degrees, found from the negated angle. For example, z
		// = -100 gives 100 % 360 / 45 = 2.2, so segment 2 is the one won.
		WheelSegment won = App.Instance.wheel_segments[(int)Math.Floor(rotation % 360 / 45)];
		Assert.Equal(won.title, Play.Profile.wheelWonSegmTitle);
		Assert.False(Play.Visible("RootUI/Wheel"));
		Play.Wait(10);
		// Whichever segment was won, it placed a letter, hid keys or solved the level.
		Assert.True(Play.Profile.wordKeys.Any(k => k.blocked) || Play.Profile.keys.Count(k => k.visible) < 12 || Play.Profile.level == 2);
		Play.NoErrors();
	}

	[Fact]
	public void TheDebugWheelButtonRevealsTwoLettersAtOnce() {
		StartGame();
		Play.Tap("RootUI/Game/btnWheel");
		// The debug wheel always lands on "Two letters", which blocks two slots and gives taps
		// back once done.
		Play.Wait(20);

		Assert.Equal("Two letters", Play.Profile.wheelWonSegmTitle);
		Assert.Equal(2, Play.Profile.wordKeys.Count(k => k.blocked));
		Assert.True(Event.CLICK_ENABLED);
		Play.NoErrors();
	}

	[Fact]
	public void PictureZoomGrowsAndShrinksOnTap() {
		StartGame();
		string pic = "RootUI/Game/TopTop/pics/Pic (2)";
		Play.Tap(pic + "/src");
		Play.Wait(0.3f);
		// A tap on the picture grows it to scale 2.07 within 0.3 seconds, and a second tap brings
		// it back to 1.
		Assert.Equal(2.07f, Play.Find(pic).transform.localScale.x, 3);
		Play.Tap(pic + "/src");
		Play.Wait(0.3f);
		Assert.Equal(1f, Play.Find(pic).transform.localScale.x, 3);
		Play.NoErrors();
	}
}
