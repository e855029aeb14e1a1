/// <summary>
/// Coins bank popup: close disposes it, and CoinsBank actions reach the inherited UpdateUI and
/// SetItems.
/// </summary>
public class CoinsBankController : BankController {
	
	public CoinsBankController(){
	}
	
	public override void Setup(){
		DoClick(FindInView("btnClose"), "Dispose");
		RegisterAction(CoinsBank.UPDATE_UI, "UpdateUI");
		RegisterAction(CoinsBank.SET_ITEMS, "SetItems");
		
		base.Setup ();
	}
}
