/// <summary>
/// Action strings for the coins bank, bound in CoinsBankController.Setup.
/// </summary>
public class CoinsBank : Model{
	public static string UPDATE_UI = "CoinsBank.UPDATE_UI";
	public static string SET_ITEMS = "CoinsBank.SET_ITEMS";
}
