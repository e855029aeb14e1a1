/*
 * Declares the message names the coin prize window controller registers.
 */
using System;

[Serializable]
public class PrizeWindowCoins : Model {

	public static string UPDATE_UI = "PrizeWindowCoins.UPDATE_UI";
	public static string UPDATE_TEXT = "PrizeWindowCoins.UPDATE_TEXT";

}
