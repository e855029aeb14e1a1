/*
 * Serializable set of scene root objects plus the App. ScenesController builds each screen's View
 * from one root, and bank serves the coins, gems and no-money banks.
 */
using UnityEngine;
using UnityEngine.UI;

public class Scenes : Model{
	public GameObject settings;
	public GameObject cover;
	public GameObject game;
	public GameObject achievements;
	public GameObject bank;
	public GameObject domain;
	public GameObject wheel;
	public GameObject prizeWindowGems;
	public GameObject prizeWindowCoins;
	public GameObject prizeWindowWheel;
	public GameObject tropheeWin;
	public GameObject noMoney;
	public GameObject pwConfirm;
	public GameObject skipLevel;
	public GameObject ask;
	public App app;
}
