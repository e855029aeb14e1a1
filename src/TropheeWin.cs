/*
 * Declares the message names the trophy-win controller registers for updates and sends for
 * remove-ads, double, settings, tasks and continue.
 */
using System;

[Serializable]
public class TropheeWin : Model
{
	public static string UPDATE_UI = "TropheeWin.UPDATE_UI";
	public static string REMOVE_ADS = "TropheeWin.REMOVE_ADS";
	public static string DOUBLE_CLICKED = "TropheeWin.DOUBLE_CLICKED";
	public static string UPDATE_DATA = "TropheeWin.UPDATE_DATA";
	public static string BTN_SETTINGS_CLICKED = "TropheeWin.BTN_SETTINGS_CLICKED";
	public static string BTN_TASKS = "TropheeWin.BTN_TASKS";
	public static string CONTINUE = "TropheeWin.CONTINUE";

}
