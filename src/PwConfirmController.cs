/*
 * Runs a confirmation popup. Setup hides every popup child, then re-shows continue, which sends
 * CONFIRM, and close, which disposes the view; a CLOSE action also disposes it. UpdateUI fills the
 * title, shows either a coin or a gem amount, and then the subtitle.
 */
using UnityEngine;

public class PwConfirmController : Controller {

	GameObject btnCont;
	GameObject pc;

	public override void Setup ()
	{
		pc = FindInView ("Popup_Content");
		Utils.HideAllChidren (pc, false);

		btnCont = Utils.Find ("btnCont", pc);
		SendClick (btnCont, PwConfirm.CONFIRM);

		GameObject btnClose = Utils.Find ("btnClose", pc);
		Utils.SetVisibility (btnClose, true);
		DoClick (btnClose, "Dispose");

		Utils.SetVisibility (btnCont, true);

		RegisterAction (PwConfirm.UPDATE_UI, "UpdateUI");
		RegisterAction (PwConfirm.UPDATE_TEXT, "UpdateText");
		RegisterAction (PwConfirm.CLOSE, "Dispose");
		base.Setup ();
	}

	/// <summary>
	/// Index 3 targets the Text2 child, and any other index writes to the popup content: plainly
	/// for 1, with the extra flag otherwise. The target and Text are re-shown on each call because
	/// of Setup's blanket hide.
	/// </summary>
	public void UpdateText(int index, string text){
		GameObject _pc = pc;
		if (index == 3) {
			_pc = Utils.Find ("Text2", pc);
		}

		if (index == 1) {
			Utils.SetText (_pc, text);
		} else {
			Utils.SetText (_pc, text, true);
		}

		Utils.SetVisibility (_pc, true);
		Utils.SetVisibility (Utils.Find("Text", pc), true);
	

	}

	public void UpdateUI(string title, int coins, int gems, string subTitle){
		UpdateText (1, title);
		// Only one currency shows. Gems of 0 picks the coin icon and amount, and any other gem
		// value picks the gem ones; for example, coins 50 and gems 0 shows 50 beside the coin
		// icon.
		if (gems == 0) {
			Utils.SetVisibility (Utils.Find ("icon_coins", pc), true);
			Utils.SetText (Utils.Find ("coins", pc), coins, true);
			Utils.SetVisibility (Utils.Find ("coins", pc), true);
		} else {
			Utils.SetVisibility (Utils.Find ("icon_gems", pc), true);
			Utils.SetText (Utils.Find ("gems", pc), gems, true);
			Utils.SetVisibility (Utils.Find ("gems", pc), true);
		}
		UpdateText (3, subTitle);
	}


}
