/*
 * Shows a message popup. Setup hides every popup child, then re-shows only the continue button,
 * which closes the view, and keeps close hidden. Text arrives later through UpdateUI or
 * UpdateText.
 */
using UnityEngine;

public class NoMoneyController : Controller {

	GameObject btnCont;
	GameObject pc;

	public override void Setup ()
	{
		pc = FindInView ("Popup_Content");
		Utils.HideAllChidren (pc, false);

		btnCont = Utils.Find ("btnCont", pc);
		DoClick (btnCont, "Dispose");

		Utils.SetVisibility (btnCont, true);

		GameObject btnClose = Utils.Find ("btnClose", pc);
		Utils.SetVisibility (btnClose, false);

		RegisterAction (NoMoney.UPDATE_UI, "UpdateUI");
		RegisterAction (NoMoney.UPDATE_TEXT, "UpdateText");
		base.Setup ();
	}

	/// <summary>
	/// Index 1 writes the popup content text and 2 the Text2 subtitle; any other index does
	/// nothing.
	/// </summary>
	public void UpdateText(int index, string text){
		if (index == 1) {
			Utils.SetText (pc, text);
		}
		if (index == 2) {
			Utils.SetText (Utils.Find ("Text2", pc), text,true);
		}
	}

	public void UpdateUI(string title, string subTitle){
		UpdateText (1, title);
		UpdateText (2, subTitle);
		// The title and subtitle were hidden by Setup's blanket hide, so they are shown again
		// here.
		Utils.SetVisibility (Utils.Find("Text", pc), true);
		Utils.SetVisibility (Utils.Find("Text2", pc), true);
	}


}
