/*
 * Declares message names for the confirm popup: updates come in, CONFIRM goes out, and CLOSE
 * dismisses it.
 */
using System;

[Serializable]
public class PwConfirm : Model
{
	public static string UPDATE_UI = "PwConfirm.UPDATE_UI";
	public static string UPDATE_TEXT = "PwConfirm.UPDATE_TEXT";

	public static string CONFIRM = "PwConfirm.CONFIRM";
	public static string CLOSE = "PwConfirm.CLOSE";
}
