/*
 * Popup opened by ScenesController.ShowDomain: the continue button disposes it, the close button
 * is hidden, and UpdateUI fills the title, button and name while hiding the coin and gem displays.
 */
using UnityEngine;

public class DomainController : Controller {
	
	private GameObject btnCont;
	private GameObject pc;
	
	public DomainController(){
	}
	
	public override void Setup(){
		// Cached here; UpdateUI searches inside it, so Setup must come first.
		pc = FindInView("Popup_Content");
		btnCont = Utils.Find("btnCont", pc);
		DoClick(btnCont, "Dispose");
		GameObject btnClose = Utils.Find("btnClose", pc);
		Utils.SetVisibility(btnClose, false);
		
		RegisterAction(Domain.UPDATE_UI, "UpdateUI");
		
		base.Setup ();
	}
	
	public void UpdateUI(string title, string btnCont, string name){
		Utils.SetText(pc, title);
		Utils.SetText(this.btnCont, btnCont);
        Utils.SetVisibility(Utils.Find("gems", pc), false);
        Utils.SetVisibility(Utils.Find("coins", pc), false);
        Utils.SetVisibility(Utils.Find("icon_coins", pc), false);
        Utils.SetVisibility(Utils.Find("icon_gems", pc), false);
		Utils.SetText(Utils.Find("Text2", pc), name, true);
	}

}
