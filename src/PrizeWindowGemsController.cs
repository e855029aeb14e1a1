/*
 * Shows a gem prize popup: continue closes it, close is hidden, and UpdateUI passes the title,
 * button label and subtitle to UpdateText by index.
 */
using UnityEngine;

public class PrizeWindowGemsController : Controller {

	GameObject btnCont;
	GameObject pc;

	public override void Setup ()
	{
		pc = FindInView ("Popup_Content");

		btnCont = Utils.Find ("btnCont", pc);
		DoClick (btnCont, "Dispose");

		GameObject btnClose = Utils.Find ("btnClose", pc);
		Utils.SetVisibility (btnClose, false);

		RegisterAction (PrizeWindowGems.UPDATE_UI, "UpdateUI");
		RegisterAction (PrizeWindowGems.UPDATE_TEXT, "UpdateText");
		base.Setup ();
	}

	public void UpdateText(int index, string text){
		if (index == 1) {
			Utils.SetText (pc, text);
			return;
		}
		if (index == 2) {
			Utils.SetText (btnCont, text);
			return;
		}
		// Index 3 writes to the view's content object rather than to a Text2 child, and nothing is
		// hidden first as in the coin popup.
		if (index == 3) {
			Utils.SetText (GetViewContent(), text);
			return;
		}
	}

	public void UpdateUI(string title, string btnCont, string subTitle){
		UpdateText (1, title);
		UpdateText (2, btnCont);
		UpdateText (3, subTitle);
	}
}
