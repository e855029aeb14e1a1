/// <summary>
/// Action strings for the cover screen, each prefixed "Cover.". CoverController sends the button
/// strings on clicks, several of which ScenesController handles; UPDATE_DATA, UPDATE_UI,
/// UPDATE_PICTURES, WINDOW_STATE and CLOSE go the other way, into CoverController.
/// </summary>
public class Cover : Model{
	public static string BTN_GEMS_CLICKED = "Cover.BTN_GEMS_CLICKED";
	public static string CLOSE = "Cover.CLOSE";
	public static string BTN_SETTINGS_CLICKED = "Cover.BTN_SETTINGS_CLICKED";
	public static string BTN_BANK_CLICKED = "Cover.BTN_BANK_CLICKED";
	public static string BTN_DAILY_CLICKED = "Cover.BTN_DAILY_CLICKED";
	public static string BTN_MORE_CLICKED = "Cover.BTN_MORE_CLICKED";
	public static string BTN_PLAY_CLICKED = "Cover.BTN_PLAY_CLICKED";
	public static string UPDATE_DATA = "Cover.UPDATE_DATA";
	public static string UPDATE_UI = "Cover.UPDATE_UI";
	public static string UPDATE_PICTURES = "Cover.UPDATE_PICTURES";
	public static string WINDOW_STATE = "Cover.WINDOW_STATE";
	public static string BTN_SHOP = "Cover.BTN_SHOP";
	public static string BTN_TASKS = "Cover.BTN_TASKS";
}
