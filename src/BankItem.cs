/*
 * Serializable shop entry holding amounts, price, icon, store ids and flags; GameController reads
 * price, icon, android_id, isvideo, noads and isDouble.
 */
using System;

[Serializable]
public class BankItem:Model {

	public static string SELECTED = "BankItem.SELECTED";

	public string id;
	public int coins;
	public int gems;
	public string price;
	public string icon;
	public bool best;
	public bool share;
	public bool noads;
	public string android_id;
	public string ios_id;
	public bool isvideo;
	public bool skip;
	public bool isDouble;

	public BankItem() {
	}
}
