/*
 * Drives the in-game screen: Setup looks up the view's objects, binds every button, key and answer
 * tile to an action or local handler, and registers the actions whose handlers redraw pictures,
 * keys, answer letters, powerups and the end-of-level overlay. Clicks leave the controller as
 * actions, often carrying the clicked child's index, and incoming actions reach the method of the
 * registered name. SetModel must run before Setup, which writes model.bigPic, and UpdateUI must
 * run before EndGame, which reads the winText it stores. Index-based updates expect arrays no
 * longer than the matching child lists.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GameController : Controller {

	private GameObject win;
	private GameObject pws;
	private GameObject btnPw;
	private GameObject btnPwClose;
	private GameObject keys;
	private GameObject middle;
	private GameObject top;
	private GameObject midLetters;
	private GameObject btnGems;
	private GameObject btnBank;
	private GameObject btnWindow;
	private GameObject picsCnt;
	private GameObject btnCont;
	private GameObject pwsItems;
	private GameObject btnShare;
	private GameObject topWin;
	/// <summary>
	/// Win message template set by UpdateUI; EndGame replaces its %l placeholder with a level
	/// number, and it stays null until UpdateUI has run.
	/// </summary>
	private string winText;
	/// <summary>
	/// Game model passed in through SetModel; its single bigPic flag is shared by all pictures and
	/// flipped by PicSelected.
	/// </summary>
	private Game model;
	public GameObject btnPackage;
	public GameObject moreGames;
	public GameObject btnRemoveAds;
	private int iOrder;

	public GameController() {
	}

	public override void Setup() {

		GameObject animTop = FindInView("TopTop");

		top = Utils.Find("top", GetViewContent());
		middle = FindInView("middle");
		midLetters = Utils.Find("letters", middle);
		win = FindInView("Win");
		pws = FindInView("pws");
		btnPw = FindInView("btnPw");
		btnPwClose = Utils.Find("btnClose", pws);
		keys = FindInView("keys");
		picsCnt = Utils.Find("pics", animTop);
		topWin = Utils.Find("top", win);

		GameObject animBtm = Utils.Find("animBtm", win);
		GameObject anim = Utils.Find("anim", animBtm);
		btnPackage = Utils.Find("btnPackage", anim);
		moreGames = Utils.Find("moregames", anim);
		btnRemoveAds = Utils.Find("btnRemoveAds", anim);
		// The remove-ads button shows only for profiles that have not removed ads; ItemBought
		// hides it after a no-ads purchase.
		Utils.SetVisibility(btnRemoveAds, !App.Instance.myProfile.removeAds);

		btnCont = Utils.Find("btnContinue", anim);

		Utils.SetVisibility(win, false);

		// Coins and gems spawned by ShowCoins and ShowGems stay attached to these containers, so
		// they are cleared each time the screen is set up.
		Utils.RemoveAllChildren(Utils.Find("CoinAnim", win));
		Utils.RemoveAllChildren(Utils.Find("GemsAnim", win));

		// Pictures start at normal size to match the flag PicSelected flips; each picture's src
		// image calls PicSelected with the picture itself as argument.
		model.bigPic = false;
		for(int i = 0; i < picsCnt.transform.childCount; i++) {
			GameObject pic = picsCnt.transform.GetChild(i).gameObject;
			DoClick(Utils.Find("src", pic), "PicSelected", Utils.Make1Object(pic));
			Utils.SetVisibility(Utils.Find("win", pic), false);
		}

		btnGems = Utils.Find("btnGems", top);
		SendClick(btnGems, Game.BTN_GEMS_CLICKED);
		SendClick(Utils.Find("btnSettings", top), Game.BTN_SETTINGS_CLICKED);
		SendClick(Utils.Find("btnAchievements", top), Game.BTN_TASKS);

		btnBank = Utils.Find("btnBank", top);
		SendClick(btnBank, Game.BTN_BANK_CLICKED);

		SendClick(btnPw, Game.BTN_POWERUPS_CLICKED);
		SendClick(btnPwClose, Game.BTN_POWERUPS_CLOSE_CLICKED);
		btnWindow = Utils.Find("btnWindow", animTop);
		// Putting the window button last among its siblings draws it over the pictures;
		// PicSelected later moves it to the back and to the front again.
		btnWindow.transform.SetSiblingIndex(animTop.transform.childCount - 1);
		SendClick(btnWindow, Game.BTN_WINDOW_CLICKED);

		DoClick(btnCont, "ContinueClick");

		SendClick(btnGems, Game.BTN_GEMS_CLICKED);
		SendClick(btnBank, Game.BTN_BANK_CLICKED);
		SendClick(FindInView("btnSkip"), Game.BTN_SKIP_CLICKED);

		GameObject topE = Utils.Find("top", win);
		SendClick(Utils.Find("btnSettings", topE), Game.BTN_SETTINGS_CLICKED);
		SendClick(Utils.Find("btnAchievements", topE), Game.BTN_TASKS);

		SendClick(FindInView("btnWheel"), Game.DEBUG_WHEEL);

		Utils.SetVisibility(btnPackage, true);
		Utils.SetVisibility(Utils.Find("Text", btnPackage), false);
		Utils.HideAllChidren(midLetters, false);

		pwsItems = Utils.Find("pwsItems", pws);
		for(int i = 0; i < pwsItems.transform.childCount; i++) {
			// Each powerup item sends its child index, the same index UpdatePowerup uses to find
			// that item.
			SendClick(pwsItems.transform.GetChild(i).gameObject, Game.BTN_POWERUP_EXECUTE, Utils.Make1Object(i));
		}

		for(int i = 0; i < keys.transform.childCount; i++) {
			GameObject keyGo = Utils.Find("Button", keys.transform.GetChild(i).gameObject);
			// Keys report their child index, which also selects them in UpdateKeys and
			// UpdateKeysVisibility.
			SendClick(keyGo, Game.KEY_CLICKED, Utils.Make1Object(i));
		}
		for(int i = 0; i < midLetters.transform.childCount; i++) {
			GameObject midLetter = midLetters.transform.GetChild(i).gameObject;
			Utils.SetVisibility(Utils.Find("wrong", midLetter), false);
			// Answer tiles start without the wrong marker and report their index, which also
			// addresses them in the word-key, letter and selector updates.
			SendClick(midLetter, Game.WORD_KEY_CLICKED, Utils.Make1Object(i));
		}
		for(int i = 0; i < picsCnt.transform.childCount; i++) {
			Transform p = picsCnt.transform.GetChild(i);
			p.GetComponent<CanvasGroup>().blocksRaycasts = true;
		}
		// The grid has already placed the pictures; disabling it keeps them in place when
		// PicSelected reorders siblings and scales one of them.
		picsCnt.GetComponent<GridLayoutGroup>().enabled = false;

		btnShare = FindInView("btnShare");
		DoClick(btnShare, "ShareScreen");
		DoClick(btnRemoveAds, "RemoveAds");

		// Each action name is mapped to the method with the given name below; Game.CLOSE disposes
		// the controller instead.
		RegisterAction(Game.UPDATE_DATA, "UpdateData");
		RegisterAction(Game.CLOSE, DISPOSE);
		RegisterAction(Game.SHOW_POWERUPS, "ShowPowerups");
		RegisterAction(Game.CLOSE_POWERUPS, "ClosePowerups");
		RegisterAction(Game.WRONG, "OnWrong");
		RegisterAction(Game.CONTINUE_AFTER_WRONG, "DoContinueAfterWrong");
		RegisterAction(Game.UPDATE_PICTURES, "UpdatePictures");
		RegisterAction(Game.UPDATE_KEYS, "UpdateKeys");
		RegisterAction(Game.UPDATE_KEYS_VISIBILITY, "UpdateKeysVisibility");
		RegisterAction(Game.UPDATE_WORD_KEYS, "UpdateWordKeys");
		RegisterAction(Game.UPDATE_WORD_KEYS_VISIBILITY, "UpdateWordKeysVisibility");
		RegisterAction(Game.UPDATE_WORD_KEYS_SELECT_STATE, "UpdateWordKeysSelectState");
		RegisterAction(Game.WINDOW_STATE, "SetWindowState");
		RegisterAction(Game.END, "EndGame");
		RegisterAction(Game.CONTINUE, "ContinueGame");
		RegisterAction(Game.UPDATE_UI, "UpdateUI");
		RegisterAction(Game.UPDATE_POWERUP, "UpdatePowerup");
		RegisterAction(Game.SET_END_GAME_DATA, "SetEndGameData");
		RegisterAction(Game.ANIMATE_LETTER, "AnimateLetter");
		RegisterAction(Game.HIDE_LETTER, "HideLetter");
		RegisterAction(Game.SHOW_LETTER, "ShowLetter");
		RegisterAction(Game.MORE_GAMES_DATA, "MoreGamesData");
		RegisterAction(IAP.BOUGHT, "ItemBought");

		Utils.SetVisibility(btnShare, true);
		base.Setup();
	}

	public void ContinueClick() {
		// The bottom banner returns on continue unless the profile has removed ads; EndGame
		// destroys all ads when the overlay opens.
		if(!App.Instance.myProfile.removeAds) {
			AdMob.ShowBottom();
		}
		SendAction(Game.BTN_CONTINUE_CLICKED);
	}

	public void PicSelected(GameObject pic) {
		// One flag covers all pictures, so clicks alternate between enlarging and restoring, and
		// the clicked picture always moves last so it draws above the others.
		model.bigPic = !model.bigPic;
		pic.transform.SetSiblingIndex(picsCnt.transform.childCount - 1);
		if(model.bigPic) {
			// Enlarging scales by 2.07 over a quarter second and sends the window button behind
			// the pictures; if that button is active, the win marker on the child named Pic is
			// shown.
			pic.transform.DOScale(new Vector3(2.07f, 2.07f, 1), 0.25f);
			btnWindow.transform.SetSiblingIndex(0);
			if(btnWindow.activeSelf) {
				GameObject goPic = Utils.Find("Pic", picsCnt);
				Utils.SetVisibility(Utils.Find("win", goPic), true);
			}
		} else {
			// Restoring scales back to 1 and returns the window button to the top of its parent's
			// children.
			pic.transform.DOScale(new Vector3(1f, 1f, 1f), 0.25f);
			btnWindow.transform.SetSiblingIndex(btnWindow.transform.parent.childCount - 1);
		}
	}

	public void RemoveAds() {
		SendAction(Game.REMOVE_ADS);
	}

	public void ShareScreen() {
		// The share button hides only when a Facebook login exists; the share action is sent
		// either way.
		if(FacebookController.IsLogged()) {
			Utils.SetVisibility(btnShare, false);
		}
		SendAction(Game.SHARE_SCREEN);
	}

	public void SetGrid(int[] rows) {
		// Sets the answer grid's row lengths and refreshes it; EndGame copies these rows to the
		// overlay's letter grid.
		midLetters.GetComponent<FlexibleGrid>().rows = rows;
		midLetters.GetComponent<FlexibleGrid>().Refresh();
	}

	public void UpdateData(int _level, int _coins, int _gems, int tasks) {
		// The game's top bar and the overlay's top bar both get the gem and coin totals, so they
		// agree when the overlay opens; the task count goes only to the game's bar.
		Utils.SetText(btnGems, _gems);
		Utils.SetText(btnBank, _coins);
		Utils.SetText(Utils.Find("btnAchievements", top), tasks.ToString());

		GameObject goGems = Utils.Find("btnGems", topWin);
		GameObject goBank = Utils.Find("btnBank", topWin);
		Utils.SetText(goGems, _gems);
		Utils.SetText(goBank, _coins);
	}

	public void ShowPowerups() {
		Utils.SetVisibility(pws, true);
		Utils.SetVisibility(btnPw, false);
		Utils.SetVisibility(btnPwClose, true);
	}

	public void ClosePowerups() {
		Utils.SetVisibility(pws, false);
		Utils.SetVisibility(btnPw, true);
		Utils.SetVisibility(btnPwClose, false);
	}

	public void OnWrong() {
		// Marks every answer tile as wrong; DoContinueAfterWrong and ContinueGame clear the
		// markers again.
		for(int i = 0; i < midLetters.transform.childCount; i++) {
			Utils.SetVisibility(Utils.Find("wrong", midLetters.transform.GetChild(i).gameObject), true);
		}
	}

	public void DoContinueAfterWrong() {
		for(int i = 0; i < midLetters.transform.childCount; i++) {
			Utils.SetVisibility(Utils.Find("wrong", midLetters.transform.GetChild(i).gameObject), false);
		}
	}

	public void UpdatePictures(Texture2D[] pics) {
		// Picture i goes to the i-th child of the pictures container, so the array must not
		// outnumber the children; each sprite covers the whole texture with its pivot at the
		// bottom-left corner.
		for(int i = 0; i < pics.Length; i++) {
			Texture2D tex = pics[i];
			Image src = Utils.Find("src", picsCnt.transform.GetChild(i).gameObject).GetComponent<Image>();
			src.sprite = Sprite.Create(pics[i], new Rect(0, 0, tex.width, tex.height), new Vector2(0, 0));
		}
	}

	public void UpdateKeys(string[] keys) {
		for(int i = 0; i < keys.Length; i++) {
			// this.keys is the field; the parameter of the same name holds the letters, one per
			// key child in order.
			GameObject key = Utils.Find("Button", this.keys.transform.GetChild(i).gameObject);
			Utils.SetText(key, keys[i]);
		}
	}

	public void UpdateKeysVisibility(bool[] keys) {
		for(int i = 0; i < keys.Length; i++) {
			GameObject key = Utils.Find("Button", this.keys.transform.GetChild(i).gameObject);
			Utils.SetVisibility(key, keys[i]);
		}
	}

	public void UpdateWordKeys(string[] keys) {
		for(int i = 0; i < keys.Length; i++) {
			GameObject key = midLetters.transform.GetChild(i).gameObject;
			Utils.SetText(key, keys[i]);
		}
	}

	public void UpdateWordKeysVisibility(bool[] keys) {
		for(int i = 0; i < keys.Length; i++) {
			GameObject key = midLetters.transform.GetChild(i).gameObject;
			// The tile itself is always shown and only its letter text follows the flag, so hidden
			// letters leave an empty slot in the answer.
			Utils.SetVisibility(key, true);
			GameObject letter = Utils.Find("Text", key);
			Utils.SetVisibility(letter, keys[i]);
		}
	}

	public void UpdateWordKeysSelectState(bool[] keys) {
		for(int i = 0; i < keys.Length; i++) {
			GameObject key = midLetters.transform.GetChild(i).gameObject;
			// The sm child is the selection marker that AnimateLetter also toggles.
			GameObject sm = Utils.Find("sm", key);
			Utils.SetVisibility(sm, keys[i]);
		}
	}

	public void SetWindowState(bool state) {
		Utils.SetVisibility(btnWindow, state);
		// Turning the window off also hides the win marker PicSelected may have shown on the Pic
		// child.
		if(!state) {
			GameObject goPic = Utils.Find("Pic", picsCnt);
			Utils.SetVisibility(Utils.Find("win", goPic), false);
		}
	}

	public void EndGame(bool state, Profile myProfile, bool isDouble) {
		// The overlay is shown or hidden by state, but its texts and letters are filled in both
		// cases.
		Utils.SetVisibility(win, state);
		// The text shows the profile level minus one: with level 5 the %l placeholder becomes 4.
		string txt = winText.Replace("%l", (myProfile.level - 1).ToString());
		Utils.SetText(Utils.Find("animWin", win), txt);
		GameObject animCoins = Utils.Find("animCoins", win);
		GameObject animGems = Utils.Find("animGems", win);
		int coins = myProfile.lastWin;
		int gems = myProfile.lastGemsWin;
		// Doubling changes only the displayed amounts: lastWin 10 and lastGemsWin 2 show as 20 and
		// 4.
		if(isDouble) {
			coins *= 2;
			gems *= 2;
		}
		Utils.SetText(Utils.Find("coins", animCoins), coins.ToString());
		Utils.SetText(Utils.Find("gems", animGems), gems.ToString());

		Utils.SetText(Utils.Find("btnAchievements", topWin), myProfile.numTasks.ToString());
		Utils.SetText(Utils.Find("btnGems", topWin), myProfile.gems.ToString());
		Utils.SetText(Utils.Find("btnBank", topWin), myProfile.coins.ToString());

		GameObject animLetters = Utils.Find("animLetters", win);
		GameObject goMidLetter = Utils.Find("letters", animLetters);
		FlexibleGrid flexGrid = goMidLetter.GetComponent<FlexibleGrid>();
		flexGrid.rows = midLetters.GetComponent<FlexibleGrid>().rows;
		// Each overlay tile copies the text of the answer tile at the same index, so the overlay
		// needs no more tiles than the answer row; letters are shown and markers cleared before
		// the grid refreshes with the copied rows.
		for(int i = 0; i < goMidLetter.transform.childCount; i++) {
			GameObject mid = goMidLetter.transform.GetChild(i).gameObject;
			Utils.SetText(mid, Utils.Find("Text", midLetters.transform.GetChild(i).gameObject).GetComponent<Text>().text);
			Utils.SetVisibility(Utils.Find("sm", mid), false);
			Utils.SetVisibility(Utils.Find("Text", mid), true);
			Utils.SetVisibility(Utils.Find("wrong", mid), false);
		}
		flexGrid.Refresh();

		if(state) {
			AdMob.DestroyAll();
			if(myProfile.lastWin > 0) {
				// Coins begin 2.3 seconds after the overlay opens; passing lastWin - 1 lets the
				// countdown in ShowCoins spawn exactly lastWin coins.
				DelayCall("ShowCoins", 2.3f, myProfile.lastWin - 1, myProfile);
			}
		}
	}


	public void ShowCoins(int num, Profile myProfile) {
		// Nothing spawns once the overlay is closed, which also ends the chain of delayed calls.
		if(win.activeSelf) {
			GameObject coin = Resources.Load("Coin") as GameObject;
			GameObject coinAnim = Utils.Find("CoinAnim", win);
			coin = Utils.Attach(coin, coinAnim);
			if(!myProfile.isSound) {
				coin.GetComponent<AudioSource>().enabled = false;
			}

			// Trace for lastWin 3: calls with 2, 1 and 0 spawn three coins 0.2 seconds apart, and
			// the call with 0 schedules the gems 0.7 seconds later when gems were won.
			if(num != 0) {
				DelayCall("ShowCoins", 0.2f, --num, myProfile);
			} else if(myProfile.lastGemsWin > 0) {
				DelayCall("ShowGems", 0.7f, myProfile.lastGemsWin - 1, myProfile);
			}
		}
	}
	
	public void ShowGems(int num, Profile myProfile) {
		// Same countdown as ShowCoins: num n spawns n + 1 gems, each with its sound disabled when
		// the profile's sound is off.
		GameObject gem = Resources.Load("Gem") as GameObject;
		GameObject gemsAnim = Utils.Find("GemsAnim", win);
		gem = Utils.Attach(gem, gemsAnim);
		if(!myProfile.isSound) {
			gem.GetComponent<AudioSource>().enabled = false;
		}

		if(num != 0) {
			DelayCall("ShowGems", 0.2f, --num, myProfile);
		}
	}


	public void ContinueGame() {
		for(int i = 0; i < midLetters.transform.childCount; i++) {
			Utils.SetVisibility(Utils.Find("wrong", midLetters.transform.GetChild(i).gameObject), false);
		}
	}

	public void UpdateUI(string winTitle, string winTx1, string btnContinue) {
		// Only the win text and continue label are used; the stored text is read later by EndGame.
		winText = winTx1;
		Utils.SetText(btnCont, btnContinue);
	}

	public void SetModel(Game _gameModel) {
		model = _gameModel;
	}

	public void UpdatePowerup(int index, int numUse) {
		GameObject powerupGO = pwsItems.transform.GetChild(index).gameObject;
		Color clr = powerupGO.GetComponent<Image>().color;
		// Items start dimmed to the model's disabled alpha and become opaque when uses remain or
		// numUse is -1; numUse 0 stays dimmed.
		clr.a = model.alphaOnPowerupDisabled;
		if(numUse > 0 || numUse == -1) {
			clr.a = 1f;
		}
		powerupGO.GetComponent<Image>().color = clr;
	}

	public void TaskCompleted(int num) {

	}

	public void ExtraPackageClick(BankItem item) {
		// Video packages hide their button once clicked; the package is forwarded with the action
		// in every case.
		if(item.isvideo) {
			Utils.SetVisibility(btnPackage, false);
		}
		SendAction(Game.EXTRA_PACKAGE_CLICKED, item);
	}

	public void MoreGamesClick(MoreGamesItem mgi) {
		Utils.DoMoreGames(mgi.url);
	}

	public void SetEndGameData(BankItem[] extraPackages, MoreGamesItem[] moreGamesItems) {
		// One package is drawn at random for the button each time the end-of-game data is set.
		BankItem bi = extraPackages[Utils.Random(0, extraPackages.Length)];

		Utils.SetVisibility(Utils.Find("Text", btnPackage), false);
		// The price label is shown only when both the price and the Android id are non-empty.
		if(bi.price != string.Empty && bi.android_id != string.Empty) {
			Utils.SetVisibility(Utils.Find("Text", btnPackage), true);
			Utils.SetText(btnPackage, bi.price);
		}

		// The icon is loaded as a Texture2D from Resources under extra_packages, and the click is
		// bound with the chosen package.
		Texture2D bitIcon = Resources.Load("extra_packages/" + bi.icon) as Texture2D;
		btnPackage.GetComponent<Image>().sprite = Sprite.Create(bitIcon, new Rect(0, 0, bitIcon.width, bitIcon.height), new Vector2(0, 0));
		DoClick(btnPackage, "ExtraPackageClick", bi);

		for(int i = 0; i < moreGamesItems.Length; i++) {
			MoreGamesItem mgi = moreGamesItems[i];

			// Item i uses the i-th child of the more-games container and loads its icon from
			// more_games in Resources.
			GameObject mGo = moreGames.transform.GetChild(i).gameObject;
			Texture2D mgIcon = Resources.Load("more_games/" + mgi.icon) as Texture2D;
			mGo.GetComponent<Image>().sprite = Sprite.Create(mgIcon, new Rect(0, 0, mgIcon.width, mgIcon.height), new Vector2(0, 0));
			DoClick(mGo, "MoreGamesClick", mgi);
		}
	}

	public void AnimateLetter(int pos, int lastPos, bool how = true) {
		GameObject letter = midLetters.transform.GetChild(pos).gameObject;
		GameObject selector = Utils.Find("sm", letter);
		Utils.SetVisibility(selector, how);

		// lastPos -1 means no earlier selection; if lastPos equals pos, this step hides the
		// selector just set.
		if(lastPos != -1) {
			GameObject letter_ = midLetters.transform.GetChild(lastPos).gameObject;
			GameObject selector_ = Utils.Find("sm", letter_);
			Utils.SetVisibility(selector_, false);
		}
	}

	public void HideLetter(int letter) {
		GameObject midLetter = midLetters.transform.GetChild(letter).gameObject;
		GameObject letterGO = Utils.Find("Text", midLetter);
		Utils.SetVisibility(letterGO, false);
	}

	public void ShowLetter(int letter) {
		GameObject midLetter = midLetters.transform.GetChild(letter).gameObject;
		GameObject txt = Utils.Find("Text", midLetter);
		Utils.SetVisibility(txt, true);
	}

	public void ItemBought() {
		// A no-ads purchase hides the remove-ads button and a doubling purchase hides the package
		// button.
		BankItem crrItem = IAP.CRR_ITEM;
		if(crrItem.noads) {
			Utils.SetVisibility(btnRemoveAds, false);
		}
		if(crrItem.isDouble) {
			Utils.SetVisibility(btnPackage, false);
		}
	}

	public void MoreGamesData(Texture2D tex) {
		GameObject animBtm = Utils.Find("animBtm", win);
		GameObject anim = Utils.Find("anim", animBtm);
		GameObject goMG = Utils.Find("moregames", anim);
		GameObject single = Utils.Find("singleMoreGames", goMG);
		SendClick(single, Game.MORE_GAMES);
		// The single tile stays hidden unless a texture arrives, which then becomes its sprite
		// before it is shown.
		Utils.SetVisibility(single, false);
		if(tex != null) {
			single.GetComponent<Image>().sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0, 0));
			Utils.SetVisibility(single, true);
		}
	}
}
