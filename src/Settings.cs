/// <summary>
/// Declares the message names the settings controller registers for UI updates or sends for sound,
/// music, share, invite, rate and removing ads.
/// </summary>
public class Settings : Model {

	public static string UPDATE_UI = "Settings.UPDATE_UI";
	public static string SET_SOUND = "Setting.SET_SOUND";
	public static string SET_MUSIC = "Setting.SET_MUSIC";
	public static string SHARE = "Setting.SHARE";
	public static string INVITE = "Setting.INVITE";
	public static string RATE = "Setting.RATE";
	public static string REMOVE_ADS = "Setting.REMOVE_ADS";

}
