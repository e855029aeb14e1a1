/*
 * Shows a skip-level offer: close disposes it, buy sends BUY and then disposes it, and UpdateUI
 * sets the title and price text.
 */
using UnityEngine;

public class SkipLevelController : Controller {

	public override void Setup()
	{
		DisposeOnClick (FindInView ("btnClose"));

		DoClick (Utils.Find("btnBuy", GetViewContent()), "DoBuy");



		RegisterAction (SkipLevel.UPDATE_UI, "UpdateUI");
		base.Setup ();
	}

	public void DoBuy(){
		SendAction (SkipLevel.BUY);
		Dispose ();
	}

	public void UpdateUI(string title, string price){
		Utils.SetText (GetViewContent (), title);
		Utils.SetText (Utils.Find("price",GetViewContent()), price, true);
	}
}
