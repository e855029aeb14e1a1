/*
 * Declares the message names the wheel prize window controller registers.
 */
using System;

[Serializable]
public class PrizeWindowWheel : Model {

	public static string UPDATE_UI = "PrizeWindowWheel.UPDATE_UI";
	public static string UPDATE_TEXT = "PrizeWindowWheel.UPDATE_TEXT";

}
