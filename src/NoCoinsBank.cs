/*
 * Declares the message names for the no-coins bank popup: the controller listens for the two
 * update names and sends REWARD.
 */
using UnityEngine.UI;
using UnityEngine;

public class NoCoinsBank : Model
{
	public static string UPDATE_UI = "NoCoinsBank.UPDATE_UI";
	public static string UPDATE_DATA = "NoCoinsBank.UPDATE_DATA";
	public static string SET_ITEMS = "NoCoinsBank.SET_ITEMS";
	public static string REWARD = "NoCoinsBank.REWARD";
}
