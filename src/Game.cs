/// <summary>
/// Action strings for the game screen plus two per-game settings. ScenesController.ShowGame builds
/// a GameController, then sends the UPDATE_, WINDOW_STATE, CLOSE_POWERUPS, SET_END_GAME_DATA and
/// MORE_GAMES_DATA strings to fill it. ScenesController handles BTN_BANK_CLICKED, BTN_GEMS_CLICKED,
/// BTN_SKIP_CLICKED, SHARE_SCREEN and BTN_TASKS by opening popups, and it sends CLOSE from
/// CloseGame. alphaOnPowerupDisabled is copied from App before SetModel and Setup, so it already
/// holds App's value when Setup runs.
/// </summary>
public class Game : Model{
	
	public static string BTN_GEMS_CLICKED = "Game.BTN_GEMS_CLICKED";
	public static string CLOSE = "Game.CLOSE";
	public static string BTN_SETTINGS_CLICKED = "Cover.BTN_SETTINGS_CLICKED";
	public static string BTN_BACK_CLICKED = "Game.BTN_BACK_CLICKED";
	public static string BTN_BANK_CLICKED = "Game.BTN_BANK_CLICKED";
	
	public float alphaOnPowerupDisabled;
	public bool bigPic;
	
	public static string BTN_POWERUPS_CLICKED = "Game.BTN_POWERUPS_CLICKED";
	public static string BTN_POWERUPS_CLOSE_CLICKED = "Game.BTN_POWERUPS_CLOSE_CLICKED";
	public static string BTN_WINDOW_CLICKED = "Game.BTN_WINDOW_CLICKED";
	public static string BTN_CONTINUE_CLICKED = "Game.BTN_CONTINUE_CLICKED";
	public static string UPDATE_DATA = "Game.UPDATE_DATA";
	public static string SHOW_POWERUPS = "Game.SHOW_POWERUPS";
	public static string CLOSE_POWERUPS = "Game.CLOSE_POWERUPS";
	public static string WRONG = "Game.WRONG";
	public static string CONTINUE_AFTER_WRONG = "Game.CONTINUE_AFTER_WRONG";
	public static string BTN_POWERUP_EXECUTE = "Game.BTN_POWERUP_EXECUTE";
	public static string UPDATE_PICTURES = "Game.UPDATE_PICTURES";
	public static string UPDATE_KEYS = "Game.UPDATE_KEYS";
	public static string UPDATE_KEYS_VISIBILITY = "Game.UPDATE_KEYS_VISIBILITY";
	public static string UPDATE_WORD_KEYS = "Game.UPDATE_WORD_KEYS";
	public static string UPDATE_WORD_KEYS_VISIBILITY = "Game.UPDATE_WORD_KEYS_VISIBILITY";
	public static string UPDATE_WORD_KEYS_SELECT_STATE = "Game.UPDATE_WORD_KEYS_SELECT_STATE";
	public static string KEY_CLICKED = "Game.KEY_CLICKED";
	public static string WORD_KEY_CLICKED = "Game.WORD_KEY_CLICKED";
	public static string WINDOW_STATE = "Game.WINDOW_STATE";
	public static string END = "Game.END";
	public static string CONTINUE = "Game.CONTINUE";
	public static string UPDATE_UI = "Game.UPDATE_UI";
	public static string UPDATE_POWERUP = "Game.UPDATE_POWERUP";
	public static string SHARE_SCREEN = "Game.SHARE_SCREEN";
	public static string REMOVE_ADS = "Game.REMOVE_ADS";
	public static string MORE_GAMES = "Game.MORE_GAMES";
	public static string EXTRA_PACKAGE_CLICKED = "Game.EXTRA_PACKAGE_CLICKED";
	public static string SET_END_GAME_DATA = "Game.SET_END_GAME_DATA";
	public static string BTN_SKIP_CLICKED = "Game.BTN_SKIP_CLICKED";
	public static string BTN_TASKS = "Game.BTN_TASKS";
	public static string DEBUG_WHEEL = "Game.DEBUG_WHEEL";
	public static string ANIMATE_LETTER = "Game.ANIMATE_LETTER";
	public static string HIDE_LETTER = "Game.HIDE_LETTER";
	public static string SHOW_LETTER = "Game.SHOW_LETTER";
	public static string MORE_GAMES_DATA = "Game.MORE_GAMES_DATA";
	
}
