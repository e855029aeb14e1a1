/*
 * Declares the message names the skip-level popup controller registers or sends.
 */
using System;

[Serializable]
public class SkipLevel : Model {

	public static string UPDATE_UI = "SkipLevel.UPDATE_UI";
	public static string BUY = "SkipLevel.BUY";

}
