/*
 * Serializable records for levels, languages, more-games links, notifications, tasks, task levels,
 * interface texts and return rewards, plus a small holder for a level number. They hold only
 * public fields and default constructors, with no methods.
 */
using System;

[Serializable]
public class Level:Model {
    public int id;
    public string[] words;

    public Level() {
    }
}

[Serializable]
public class Lang:Model {

    public string id;
    public string src;

    public Lang() {
    }
}

[Serializable]
public class MoreGamesItem:Model {

    /// <summary>
    /// GameController loads icon from more_games in Resources and opens url when the matching tile
    /// is clicked.
    /// </summary>
    public string id;
    public string icon;
    public string url;

    public MoreGamesItem() {
    }
}

[Serializable]
public class Notification:Model {

    public string id;
    public int days;
    public bool showFirstLetter;
    public string title;
    public int coins;
    public int gems;
    public bool wheel;

    public Notification() {
    }
}

[Serializable]
public class Task:Model {

    /// <summary>
    /// Task kinds as string constants, each valued with its own name.
    /// </summary>
    public static string WORDS_IN_DAYS = "WORDS_IN_DAYS";
    public static string WORDS_SAME_DOMAIN = "WORDS_SAME_DOMAIN";
    public static string WORDS_STARTS_SAME_LETTER = "WORDS_STARTS_SAME_LETTER";
    public static string WORDS_SAME_NUMBER_LETTERS = "WORDS_SAME_NUMBER_LETTERS";

    public string id;
    public int words;
    public int days;
    public string title;
    public Task() {
    }
}

[Serializable]
public class TaskLevel:Model {

    public string id;
    public int maxCups;
    public string title;

    public TaskLevel() {
    }
}

/// <summary>
/// Unlike the other records here, TmpSyncModel is not marked Serializable.
/// </summary>
public class TmpSyncModel : Model {

	public int level;

	public TmpSyncModel() {
	}
}

[Serializable]
public class Ui:Model {

    public string play;
    public string dailyBonus;
    public string moreGames;
    public string winTitle;
    public string winTx1;
    public string btnContinue;
    public string settingsTitle;
    public string achievementsTitle;
    public string gemsBankTitle;
    public string coinsBanktitle;
	public string domainTitle;

    public string winPrizeTitle;
    public string winPrizeSubTitle;
    public string noMoneyTitle;
    public string noMoneySubTitle;
    public string noGemsTitle;
    public string noGemsSubTitle;

    public string spin;

	/// <summary>
	/// Confirmation texts come in six numbered title and subtitle pairs.
	/// </summary>
	public string powerup1ConfirmTitle;
    public string powerup1ConfirmSubTitle;
    public string powerup2ConfirmTitle;
    public string powerup2ConfirmSubTitle;
    public string powerup3ConfirmTitle;
    public string powerup3ConfirmSubTitle;
    public string powerup4ConfirmTitle;
    public string powerup4ConfirmSubTitle;
    public string powerup5ConfirmTitle;
    public string powerup5ConfirmSubTitle;
    public string powerup6ConfirmTitle;
    public string powerup6ConfirmSubTitle;

	public string level;
	public string shop;
	public string tasks;
	public string credits;
	public string skins;
	public string win;
	public string soon;
	public string noads;

	public string acvText1;
	public string acvText2;
	public string acvText3;
	public string acvText4;

    public string skipLevelTitle;
    public string helpTitle;
    public string currentLevel;
    public string nextLevel;
	public string cupsNeeded;

    public Ui() {
    }
}

[Serializable]
public class UserReturn:Model {

    public string id;
    public int day;
    public int coins;
    public int gems;
    /// <summary>
    /// showFirstLetter is an int here but a bool in Notification.
    /// </summary>
    public int showFirstLetter;
    public string title;

    public UserReturn() {
    }
}
