/*
 * Declares the message names the gem prize window controller registers.
 */
using System;

[Serializable]
public class PrizeWindowGems : Model {

	public static string UPDATE_UI = "PrizeWindowGems.UPDATE_UI";
	public static string UPDATE_TEXT = "PrizeWindowGems.UPDATE_TEXT";

}
