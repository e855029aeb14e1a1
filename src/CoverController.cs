/*
 * Controls the cover screen. Setup caches the "top" and "middle" containers and the buttons found
 * in them, makes each button send a Cover action when clicked, and binds the incoming Cover
 * actions. The cached fields stay null until Setup, and UpdateUI, UpdateData, UpdatePictures and
 * SetWindowState write into them, which is why ScenesController.ShowCover sends those actions only
 * after Setup.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoverController : Controller {
	
	private GameObject btnGems;
	private GameObject btnBank;
	private GameObject middle;
	private GameObject top;
	private GameObject btnWindow;
	private GameObject btnPlay;
	private GameObject btnMore;
	private GameObject btnDaily;
	private GameObject picsCnt;
	
	public CoverController(){
	}
	
	public override void Setup(){
		// Found first because most buttons below are searched inside top or middle.
		top = FindInView("top");
		middle = FindInView("middle");
		btnGems = Utils.Find("btnGems", top);
		picsCnt = Utils.Find("pics", middle);
		
		SendClick(Utils.Find("btnSettings", top), Cover.BTN_SETTINGS_CLICKED);
		
		btnBank = Utils.Find("btnBank", top);
		SendClick(btnGems, Cover.BTN_GEMS_CLICKED);
		SendClick(btnBank, Cover.BTN_BANK_CLICKED);
		SendClick(FindInView("btnTasks"), Cover.BTN_TASKS);
		// The tasks and achievements buttons send the same action.
		SendClick(Utils.Find("btnAchievements", top), Cover.BTN_TASKS);
		
		btnDaily = FindInView("btnDaily");
		SendClick(btnDaily, Cover.BTN_DAILY_CLICKED);
		
		btnMore = FindInView("btnMore");
		SendClick(btnMore, Cover.BTN_MORE_CLICKED);
		
		btnPlay = Utils.Find("btnPlay", middle);
		SendClick(btnPlay, Cover.BTN_PLAY_CLICKED);
		
		SendClick(FindInView("btnShop"), Cover.BTN_SHOP);
		
		btnWindow = Utils.Find("window", middle);
		
		RegisterAction(Cover.UPDATE_DATA, "UpdateData");
		// CLOSE is bound to DISPOSE, so ScenesController.CloseCover tears the screen down.
		RegisterAction(Cover.CLOSE, DISPOSE);
		RegisterAction(Cover.UPDATE_UI, "UpdateUI");
		RegisterAction(Cover.UPDATE_PICTURES, "UpdatePictures");
		RegisterAction(Cover.WINDOW_STATE, "SetWindowState");
		
		base.Setup ();
	}
	
	public void UpdateUI(string btnPlay, string btnMore, string btnDaily, string level, string txLevel, string shop, string tasks, string credits, string skins, string win, string soon, string gems){
		Utils.SetText(this.btnPlay, btnPlay);
		Utils.SetText(this.btnMore, btnMore);
		Utils.SetText(this.btnDaily, btnDaily);
		// Two-line label: txLevel "Level" and level "7" give "Level\n7".
		Utils.SetText(Utils.Find("level", middle), txLevel+"\n"+level);
		Utils.SetText(FindInView("btnShop"), shop);
		Utils.SetText(FindInView("btnTasks"), tasks);
		Utils.SetText(FindInView("btnCredits"), credits);
		Utils.SetText(FindInView("btnSkins"), skins);
		
		// Holds the "win" child of the btnFacebook object; numWin is searched inside that child.
		GameObject btnFacebook = Utils.Find("win", FindInView("btnFacebook"));
		Utils.SetText(btnFacebook, win);
		Utils.SetText(Utils.Find("numWin", btnFacebook), gems, true);
		Utils.SetText(FindInView("soon"), soon);
	}
	
	public void UpdateData(int _level, int _coins, int _gems, int tasks){
		Utils.SetText(Utils.Find("TxLevel", middle), _level);
		Utils.SetText(btnGems, _gems);
		Utils.SetText(btnBank, _coins);
		Utils.SetText(Utils.Find("btnAchievements", top), tasks.ToString());
	}
	
	public void UpdatePictures(Texture2D[] pics){
		// Picture i goes to child i of picsCnt, which needs at least pics.Length children.
		for (int i=0; i<pics.Length; i++){
			Texture2D tx = pics[i];
			Image pic = picsCnt.transform.GetChild(i).GetComponent<Image>();
			pic.sprite = Sprite.Create(pics[i], new Rect(0, 0, tx.width, tx.height), new Vector2(0, 0));
		}
	}
	
	public void SetWindowState(bool state){
		Utils.SetVisibility(btnWindow, state);
	}
}
