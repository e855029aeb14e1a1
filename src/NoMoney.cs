/*
 * Declares the message names the no-money popup controller registers for UI and text updates.
 */
using System;

[Serializable]
public class NoMoney : Model {

	public static string UPDATE_UI = "NoMoney.UPDATE_UI";
	public static string UPDATE_TEXT = "NoMoney.UPDATE_TEXT";

}
