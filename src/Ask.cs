/// <summary>
/// Action-name strings, each prefixed "Ask.", that ScenesController and AskController exchange.
/// </summary>
[System.Serializable]
public class Ask : Model{
	public static string UPDATE_UI = "Ask.UPDATE_UI";
	public static string SHARE = "Ask.SHARE";
	public static string UPDATE_DATA = "Ask.UPDATE_DATA";
}
