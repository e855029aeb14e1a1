/*
 * Shows a coin prize popup whose continue button closes it and whose close button stays hidden.
 * After Setup, UpdateUI fills the title, button label and subtitle through UpdateText, which maps
 * each index to one target.
 */
using UnityEngine;

public class PrizeWindowCoinsController : Controller {

	GameObject btnCont;
	GameObject pc;

	public override void Setup ()
	{
		pc = FindInView ("Popup_Content");

		btnCont = Utils.Find ("btnCont", pc);
		DoClick (btnCont, "Dispose");

		GameObject btnClose = Utils.Find ("btnClose", pc);
		Utils.SetVisibility (btnClose, false);

		// The blanket hide runs after the lookups; the continue button, the title and the
		// subtitle are shown again.
		Utils.HideAllChidren (pc, false);
		Utils.SetVisibility (btnCont, true);
		Utils.SetVisibility (Utils.Find ("Text", pc), true);
		Utils.SetVisibility (Utils.Find ("Text2", pc), true);

		RegisterAction (PrizeWindowCoins.UPDATE_UI, "UpdateUI");
		RegisterAction (PrizeWindowCoins.UPDATE_TEXT, "UpdateText");
		base.Setup ();
	}

	/// <summary>
	/// Index 1 writes the popup content text, 2 the continue button label and 3 the Text2 subtitle;
	/// any other index is ignored.
	/// </summary>
	public void UpdateText(int index, string text){
		if (index == 1) {
			Utils.SetText (pc, text);
			return;
		}
		if (index == 2) {
			Utils.SetText (btnCont, text);
			return;
		}
		if (index == 3) {
			Utils.SetText (Utils.Find ("Text2", pc), text, true);
			return;
		}
	}

	/// <summary>
	/// The btnCont parameter shadows the field and is only the label text; UpdateText still writes
	/// into the button field.
	/// </summary>
	public void UpdateUI(string title, string btnCont, string subTitle){
		UpdateText (1, title);
		UpdateText (2, btnCont);
		UpdateText (3, subTitle);
	}


}
