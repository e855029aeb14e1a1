/*
 * Declares the gems bank's action names and its controller, which binds the close button to
 * Dispose and maps both actions before running base setup.
 */
using UnityEngine;

public class GemsBank : Model {

	public static string UPDATE_UI = "GemsBank.UPDATE_UI";
	public static string SET_ITEMS = "GemsBank.SET_ITEMS";

	public GemsBank() {
	}
}

public class GemsBankController : BankController {

	public GemsBankController() {
	}

	public override void Setup() {
		DoClick(FindInView("btnClose"), "Dispose");
		RegisterAction(GemsBank.UPDATE_UI, "UpdateUI");
		RegisterAction(GemsBank.SET_ITEMS, "SetItems");
		base.Setup();
	}
}
