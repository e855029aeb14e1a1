/*
 * Central navigator between screens and popups. SetModel must come before Setup, which copies App,
 * its Ui texts and the profile out of the model, then binds button actions from the cover, game,
 * trophy and wheel screens to Show methods. Each Show method builds a fresh controller on a root
 * object from Scenes, calls its Setup, and only then sends the actions that Setup bound, so the
 * new controller is listening when they arrive; most finish with Fade. Close methods send the
 * matching CLOSE action instead of touching the controller.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ScenesController : Controller {
	
	public Scenes model;
	private App app;
	private Ui ui;
	private Profile myProfile;
	
	public ScenesController(){
	}
	
	public override void Setup(){
		// A null model, from skipping SetModel, throws here.
		app = model.app;
		ui = model.app.ui;
		myProfile = model.app.myProfile;
		
		RegisterAction(Cover.BTN_SETTINGS_CLICKED, "ShowSettings");
		RegisterAction(Cover.BTN_BANK_CLICKED, "ShowCoinsBank");
		RegisterAction(Cover.BTN_GEMS_CLICKED, "ShowGemsBank");
		// The shop and bank buttons both open the coins bank.
		RegisterAction(Cover.BTN_SHOP, "ShowCoinsBank");
		RegisterAction(Cover.BTN_TASKS, "ShowAchievements");
		
		RegisterAction(Cover.BTN_SETTINGS_CLICKED, "ShowSettings");
		RegisterAction(Game.BTN_BANK_CLICKED, "ShowCoinsBank");
		RegisterAction(Game.BTN_GEMS_CLICKED, "ShowGemsBank");
		RegisterAction(Game.BTN_SKIP_CLICKED, "ShowSkipLevel");
		RegisterAction(Game.SHARE_SCREEN, "ShowAsk");
		RegisterAction(Game.BTN_TASKS, "ShowAchievements");
		
		RegisterAction(TropheeWin.BTN_SETTINGS_CLICKED, "ShowSettings");
		RegisterAction(TropheeWin.BTN_TASKS, "ShowAchievements");
		RegisterAction(Wheel.BTN_CLOSE_CLICKED, "CloseWheel");
		
		base.Setup ();
	}
	
	public ScenesController SetModel(Scenes _model){
		this.model = _model;
		return this;
	}
	
	public void UpdateProfile(){
		Profile p = myProfile;
		SendAction(Cover.UPDATE_DATA, p.level, p.coins, p.gems, p.numTasks);
		// The same four values go to both screens, so whichever is built receives them.
		SendAction(Game.UPDATE_DATA, p.level, p.coins, p.gems, p.numTasks);
	}
	
	public void UpdateUI(){
		// Argument order must match CoverController.UpdateUI: the level number comes before
		// ui.level, which that method uses as the label line.
		SendAction(Cover.UPDATE_UI, ui.play, ui.moreGames, ui.dailyBonus, myProfile.level.ToString(), ui.level, ui.shop, ui.tasks, ui.credits, ui.skins, ui.win, ui.soon, app.gemsForLoginFacebook.ToString());
	}
	
	public void ShowCover(){
		// The screen is built before UpdateProfile and UpdateUI send its data.
		new CoverController().SetView (new View().SetContent(model.cover)).Setup ();
		
		UpdateProfile();
		UpdateUI();
		SendAction(Cover.UPDATE_PICTURES, Utils.Make1Object(app.GetTexturesFromPics(myProfile.crrPics)));
		SendAction(Cover.WINDOW_STATE, myProfile.hasWindow);
		
	}
	
	public void CloseCover(){
		SendAction(Cover.CLOSE);
	}
	
	public void ShowGame(){
		// Reset before the new game controller is built.
		app.gameOver = false;
		GameController gmc = new GameController();
		gmc.SetView(new View().SetContent(model.game));
		Game g = new Game();
		// Copied onto the model before SetModel and Setup so the controller starts with App's
		// value.
		g.alphaOnPowerupDisabled = app.alphaOnPowerupDisabled;
		gmc.SetModel(g);
		gmc.Setup();
		
		UpdateProfile();
		SendAction(Game.UPDATE_PICTURES, Utils.Make1Object(app.GetTexturesFromPics(myProfile.crrPics)));
		SendAction(Game.UPDATE_KEYS, Utils.Make1Object(app.GetLettersFromKeys(myProfile.keys)));
		SendAction(Game.UPDATE_KEYS_VISIBILITY, Utils.Make1Object(app.GetLettersVisibiltityFromKeys(myProfile.keys)));
		SendAction(Game.UPDATE_WORD_KEYS, Utils.Make1Object(app.GetLettersFromKeys(myProfile.wordKeys)));
		SendAction(Game.UPDATE_WORD_KEYS_VISIBILITY, Utils.Make1Object(app.GetLettersVisibiltityFromKeys(myProfile.wordKeys)));
		SendAction(Game.UPDATE_WORD_KEYS_SELECT_STATE, Utils.Make1Object(app.GetLettersSelectStateFromKeys(myProfile.wordKeys)));
		SendAction(Game.WINDOW_STATE, myProfile.hasWindow);
		SendAction(Game.UPDATE_UI, ui.winTitle, ui.winTx1, ui.btnContinue);
		
		// Powerups are closed first, then each count is sent with its index; three powerups send
		// three UPDATE_POWERUP actions with indexes 0, 1 and 2.
		SendAction(Game.CLOSE_POWERUPS);
		for (int i=0; i<myProfile.powerups.Length; i++){
			SendAction(Game.UPDATE_POWERUP, i, myProfile.powerups[i].numUse);
		}
		SendAction(Game.SET_END_GAME_DATA, app.extraPackages, app.endGamesMoreItems);
		SendAction(Game.MORE_GAMES_DATA, Utils.Make1Object(app.moreGamesTexture));
		
		// Called directly on the controller rather than through an action.
		gmc.SetGrid(myProfile.crrWord.rows);
	}
	
	public void CloseGame(){
		SendAction(Game.CLOSE);
	}
	
	public void ShowDomain(){
		new DomainController().SetView (new View().SetContent(model.domain)).Setup ();
		// The popup's name line is the current domain's title.
		SendAction(Domain.UPDATE_UI, ui.domainTitle, ui.btnContinue, myProfile.crrDomain.title);
		Fade(model.domain);
	}

	public void ShowSettings(){
		new SettingsController().SetView (new View().SetContent(model.settings)).Setup ();
		
		string share = string.Empty;
		
		// share ends up with the gems of the last share item; with items gems 10 (no share) and
		// gems 5 (share) it is "5", and it stays empty if none is a share item.
		for (int i=0; i<app.bankGemsItems.Length; i++){
			if (app.bankGemsItems[i].share){
				share = app.bankGemsItems[i].gems.ToString();
			}
		}
		
		SendAction(Settings.UPDATE_UI, ui.settingsTitle, myProfile.isSound, myProfile.isMusic, share, app.coinsPerFriend.ToString(), myProfile.level, myProfile.canRate);
		
		Fade(model.settings);
	} 

	public void ShowAchievements(){
		new AchievementsController().SetView (new View().SetContent(model.achievements)).Setup ();
		SendAction(Achevements.UPDATE_UI, ui.achievementsTitle, ui.currentLevel, ui.nextLevel, ui.cupsNeeded);
		SendAction(Achevements.UPDATE_DATA, app.task_levels, myProfile);
		
		Fade(model.achievements);
	}
	
	public void ShowCoinsBank(){
		new CoinsBankController().SetView (new View().SetContent(model.bank)).Setup ();
		SendAction(CoinsBank.UPDATE_UI, ui.coinsBanktitle, ui.btnContinue, ui.noads);
		// UPDATE_UI goes before SET_ITEMS because BankController.SetItems writes the noads label
		// stored by UpdateUI.
		SendAction(CoinsBank.SET_ITEMS, Utils.Make1Object(app.bankCoinsItems));
		
		Fade(model.bank);
	}
	
	/// <summary>
	/// Animates a popup in by calling itself through Utils.DelayCall with a 0.01 delay: each step
	/// raises alpha by 0.075 from 0 and lowers scale by 0.075 from 2.
	/// </summary>
	public void Fade(GameObject gm, float al=0f, float _sc=2f){
		al += 0.075f;
		_sc -= 0.075f;
		// At step 13 alpha is 0.975 and scale 1.025; step 14 would reach 1.05, so both snap to
		// exactly 1 and no further call is scheduled.
		if (al >= 1f){
			al = 1f;
			_sc = 1f;
		}else{
			Utils.DelayCall(this, "Fade", 0.01f, gm, al, _sc);
		}
		// The object needs a CanvasGroup component; z scale is always set to 1.
		gm.GetComponent<CanvasGroup>().alpha = al;
		Vector3 v = gm.transform.localScale;
		v.Set(_sc, _sc, 1f);
		gm.transform.localScale = v;
	}
	
	public void ShowGemsBank(){
		new GemsBankController().SetView (new View().SetContent(model.bank)).Setup ();
		SendAction(GemsBank.UPDATE_UI, ui.gemsBankTitle, ui.btnContinue, ui.noads);
		SendAction(GemsBank.SET_ITEMS, Utils.Make1Object(app.bankGemsItems));
		
		Fade(model.bank);
	}
	
	public void ShowWheel(){
		WheelController ctrl = new WheelController();
		ctrl.snd = app.sndClick;
		Wheel w = new Wheel();
		// Segment count follows app.wheel_segments; the spin tuning values below are fixed here.
		w.numSegments = app.wheel_segments.Length;
		w.iAcc = 0.0023f;
		w.iTime = 1f;
		w.keepVelocityFor = 0.01f;
		w.fAcc = 0.145f;
		w.fTime = 2.5f;
		w.stopAcc = 0.00001f;
		w.offset = 0f;
		w.rndMin = 1;
		w.rndMax = 90;
		ctrl.SetModel(w);
		ctrl.SetView(new View().SetContent(model.wheel)).Setup();
		// The wheel's price is the gems of the WHEEL powerup, found by its index in app.powerups.
		SendAction(Wheel.UPDATE_UI, ui.powerup4ConfirmTitle, ui.spin, ui.powerup4ConfirmSubTitle, app.powerups[app.GetPowerUpById(Powerup.WHEEL)].gems);
		Fade (model.wheel);
	}
	
	public void CloseWheel(){
		SendAction(Wheel.CLOSE);
	}
	
	public void ShowPrizeWindowGems(){
		new PrizeWindowGemsController().SetView (new View().SetContent(model.prizeWindowGems)).Setup ();
		// A lastGemsWin of 20 puts 20 in place of each %g in the subtitle.
		SendAction(PrizeWindowGems.UPDATE_UI, ui.winPrizeTitle, ui.btnContinue, ui.winPrizeSubTitle.Replace("%g", myProfile.lastGemsWin.ToString()));
		Fade (model.prizeWindowGems);
	}
	
	public void ShowPrizeWindowCoins(){
		new PrizeWindowCoinsController().SetView (new View().SetContent(model.prizeWindowCoins)).Setup ();
		SendAction(PrizeWindowCoins.UPDATE_UI, ui.winPrizeTitle, ui.btnContinue, ui.winPrizeSubTitle.Replace("%g", myProfile.lastWin.ToString()));
		Fade (model.prizeWindowCoins);
	}
	
	public void ShowPrizeWindowWheel(){
		new PrizeWindowWheelController().SetView (new View().SetContent(model.prizeWindowWheel)).Setup ();
		// The wheel prize subtitle always shows 1.
		SendAction(PrizeWindowWheel.UPDATE_UI, ui.winPrizeTitle, ui.btnContinue, ui.winPrizeSubTitle.Replace("%g", "1"));
		Fade (model.prizeWindowWheel);
	}
	
	public void ShowTropheeWin(){
		new TropheeWinController().SetView (new View().SetContent(model.tropheeWin)).Setup ();
		SendAction(TropheeWin.UPDATE_UI, ui.winPrizeTitle, ui.btnContinue, ui.acvText1, ui.acvText2, ui.acvText3, ui.acvText4);
		SendAction(TropheeWin.UPDATE_DATA, myProfile, app.tasks, app.SearchPackage("e2").price);
		Fade (model.tropheeWin);
	}
	
	public void ShowSkipLevel(){
		new SkipLevelController().SetView (new View().SetContent(model.skipLevel)).Setup ();
		SendAction(SkipLevel.UPDATE_UI, ui.skipLevelTitle, app.skipLevel.price);
		Fade (model.skipLevel);
	}
	
	public void ShowAsk(){
		new AskController().SetView (new View().SetContent(model.ask)).Setup ();
		SendAction(Ask.UPDATE_UI, ui.helpTitle);
		SendAction(Ask.UPDATE_DATA, myProfile);
		Fade (model.ask);
	}

	public void ShowNoMoney(string ID){
		// The ID is turned into an index into app.powerups, whose gems price picks the branch
		// below.
		int id = app.GetPowerUpById(ID);
		Powerup pw = app.powerups[id];
		int gems = pw.gems;
		if (gems != 0){//If powerup is set to gems we must show gems bank
			new GemsBankController().SetView (new View().SetContent(model.bank)).Setup ();
			// The no-gems subtitle is passed as the bank title.
			SendAction(GemsBank.UPDATE_UI, ui.noGemsSubTitle, ui.btnContinue, ui.noads);
			SendAction(GemsBank.SET_ITEMS, Utils.Make1Object(app.bankGemsItems));
			Fade (model.bank);
		}else{//if not we show coins bank
			new NoCoinsBankController().SetView (new View().SetContent(model.bank)).Setup ();
			SendAction(NoCoinsBank.UPDATE_UI, ui.noMoneyTitle, ui.btnContinue, ui.noads);
			SendAction(NoCoinsBank.UPDATE_DATA, app.bankCoinsItems, app.firstTimePW, ui.noMoneySubTitle);
		}
		
		// The noMoney object is faded after either branch.
		Fade (model.noMoney);
	}
	
	public void ShowPwConfirm(Powerup pw){
		new PwConfirmController().SetView (new View().SetContent(model.pwConfirm)).Setup ();
		// selPW values 0 to 5 pick the matching powerup1 to powerup6 title and subtitle; any other
		// value sends no UPDATE_UI, yet the popup is still built and faded.
		if (myProfile.selPW==0){
			SendAction(PwConfirm.UPDATE_UI, ui.powerup1ConfirmTitle, pw.coins, pw.gems, ui.powerup1ConfirmSubTitle);
		}
		if (myProfile.selPW==1){
			SendAction(PwConfirm.UPDATE_UI, ui.powerup2ConfirmTitle, pw.coins, pw.gems, ui.powerup2ConfirmSubTitle);
		}
		if (myProfile.selPW==2){
			SendAction(PwConfirm.UPDATE_UI, ui.powerup3ConfirmTitle, pw.coins, pw.gems, ui.powerup3ConfirmSubTitle);
		}
		if (myProfile.selPW==3){
			SendAction(PwConfirm.UPDATE_UI, ui.powerup4ConfirmTitle, pw.coins, pw.gems, ui.powerup4ConfirmSubTitle);
		}
		if (myProfile.selPW==4){
			SendAction(PwConfirm.UPDATE_UI, ui.powerup5ConfirmTitle, pw.coins, pw.gems, ui.powerup5ConfirmSubTitle);
		}
		if (myProfile.selPW==5){
			SendAction(PwConfirm.UPDATE_UI, ui.powerup6ConfirmTitle, pw.coins, pw.gems, ui.powerup6ConfirmSubTitle);
		}
		Fade (model.pwConfirm);
		
	}
	
	public void ClosePwConfirm(){
		SendAction(PwConfirm.CLOSE);
	}

}
