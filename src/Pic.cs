/*
 * Game-state records: pictures, wheel segments, powerups, answer words, per-domain progress, key
 * tiles, powerup usage and the player profile with a same-shaped SaveProfile. Word.GetTitle
 * normalizes the answer, deriving row lengths from its spaces and then removing them, and
 * GetFirstLeter and GetLength build on it. DomainProfile counts wins toward a repeating threshold,
 * and Profile offers linear lookups by id, length or letter. SaveProfile repeats the Profile
 * fields through powerups but has none of the current-round fields or lookups.
 */
using System;
using UnityEngine;

[Serializable]
public class Pic:Model {

	public string id;
	public string src;
	public Texture2D texture;

	public Pic() {
	}
}

[Serializable]
public class WheelSegment:Model {

	/// <summary>
	/// Segment kinds as string constants, each valued with its own name.
	/// </summary>
	public static string REVEAL_1 = "REVEAL_1";
	public static string REVEAL_2 = "REVEAL_2";
	public static string REVEAL_FIST = "REVEAL_FIST";
	public static string DISCOVER_WORD = "DISCOVER_WORD";
	public static string REMOVE_ALL_WRONG = "REMOVE_ALL_WRONG";
	public static string NOTHING = "NOTHING";

	public string id;
	public string title;

	public WheelSegment() {
	}
}

[Serializable]
public class Powerup:Model {

	public static string REVEAL_RANDOM_LETTER = "REVEAL_RANDOM_LETTER";
	public static string HIDE_LETTERS = "HIDE_LETTERS";
	public static string BREAK_WINDOW = "BREAK_WINDOW";
	public static string WHEEL = "WHEEL";
	public static string SHOW_DOMAIN = "SHOW_DOMAIN";
	public static string SELECT_LETTER = "SELECT_LETTER";

	public string id;
	public int coins;
	public int gems;
	public int maxUse;
	public bool lastTimeFree;
	public Powerup() {
	}
}

[Serializable]
public class Word:Model {

	public string id;
	public string[] pics;
	public string title;
	public string domain;
	public int[] rows;

	public Word() {
	}

	public string GetTitle() {
		// Rows are derived only when missing: "ICE CREAM" gives rows {3, 5}; the title is then
		// stored as "ICECREAM", so later calls find no spaces and keep the existing rows.
		if(rows == null || rows.Length == 0) {
			// " "[0] is the space character, so the title splits at each single space and two
			// spaces in a row yield a row of length 0.
			string[] tmpTitle = title.Split(" "[0]);
			rows = new int[tmpTitle.Length];
			for(int i = 0; i < tmpTitle.Length; i++) {
				string s = tmpTitle[i];
				rows[i] = s.Length;
			}
		}
		title = title.Replace(" ", string.Empty);

		return title;
	}

	public string GetFirstLeter() {
		// Returns the first letter of the space-free title; an empty title makes Substring throw.
		return GetTitle().Substring(0, 1);
	}

	public int GetLength() {
		// Counts letters only: "ICE CREAM" has length 8.
		return GetTitle().Length;
	}
}

[Serializable]
public class DomainProfile:Model {

	public string id;
	public int numWin;

	public DomainProfile() {
	}

	public bool SetProgress(int maxWin) {
		// Counts one more win and wraps: with maxWin 3 the first two calls return false and the
		// third returns true and resets numWin to 0; maxWin of 1 or less returns true on every
		// call.
		numWin++;
		if(numWin >= maxWin) {
			numWin = 0;
			return true;
		}
		return false;
	}
}

[Serializable]
public class Key:Model {

	public string letter;
	public bool visible;
	public bool select;
	public int goesTo;
	public int comesFrom;
	public bool blocked;

	public Key() {
	}
}

[Serializable]
public class PowerupProfile:Model {

	public string id;
	/// <summary>
	/// GameController.UpdatePowerup shows a powerup as usable when this count is above 0 or equals
	/// -1.
	/// </summary>
	public int numUse;
	public int numRealUse;

	public PowerupProfile() {
	}
}

[Serializable]
public class Profile:Model {

	public string id;
	public string facebookID;
	public int coins;
	public int gems;
	public int level;
	public bool sound;
	public string lang;
	public bool hasWindow;
	public int numWin;
	public int rndLevel;
	public long lastDate;
	public int consDays;
	public bool consDaysServed;
	public bool freeWheel;
	public long notifLastDate;
	public bool notifServed;
	public int numTasks;
	public bool removeAds;
	public bool isDouble;
	public bool isSound;
	public bool isMusic;
	public bool canRate;
	public bool canShowShare;
	public Key[] keys;
	public Key[] wordKeys;
	public TaskProfile[] tasks;
	public DomainProfile[] domains;
	public System.Collections.Generic.List<WordProfile> wordsSameLength;
	public System.Collections.Generic.List<WordProfile> wordsSameFirstLetter;
	public PowerupProfile[] powerups;

	/// <summary>
	/// Fields from here on hold the current round and are not repeated in SaveProfile.
	/// </summary>
	public Word crrWord;
	public Domain crrDomain;
	public Pic[] crrPics;
	public bool selectMode;
	public int lastWin;
	public int lastGemsWin;
	public string wheelWonSegmTitle;
	public int selPW;

	public Profile() {
	}

	/// <summary>
	/// Each lookup scans in order, returns the first match and returns null when nothing matches.
	/// </summary>
	public TaskProfile GetProfileTaskById(string id) {
		for(int i = 0; i < tasks.Length; i++) {
			if(tasks[i].id == id) {
				return tasks[i];
			}
		}
		return null;
	}

	public DomainProfile GetDomainById(string id) {
		for(int i = 0; i < domains.Length; i++) {
			if(domains[i].id == id) {
				return domains[i];
			}
		}
		return null;
	}

	public WordProfile GetWordSameLength(int len) {
		for(int i = 0; i < wordsSameLength.Count; i++) {
			if(wordsSameLength[i].numLetters == len) {
				return wordsSameLength[i];
			}
		}
		return null;
	}

	public WordProfile GetWordSameFirstLetter(string letter) {
		for(int i = 0; i < wordsSameFirstLetter.Count; i++) {
			if(wordsSameFirstLetter[i].letter == letter) {
				return wordsSameFirstLetter[i];
			}
		}
		return null;
	}

	public PowerupProfile GetPowerupById(string id) {
		for(int i = 0; i < powerups.Length; i++) {
			if(powerups[i].id == id) {
				return powerups[i];
			}
		}
		return null;
	}
}

[Serializable]
public class SaveProfile:Model {

	public string id;
	public string facebookID;
	public int coins;
	public int gems;
	public int level;
	public bool sound;
	public string lang;
	public bool hasWindow;
	public int numWin;
	public int rndLevel;
	public long lastDate;
	public int consDays;
	public bool consDaysServed;
	public bool freeWheel;
	public long notifLastDate;
	public bool notifServed;
	public int numTasks;
	public bool removeAds;
	public bool isDouble;
	public bool isSound;
	public bool isMusic;
	public bool canRate;
	public bool canShowShare;
	public Key[] keys;
	public Key[] wordKeys;
	public TaskProfile[] tasks;
	public DomainProfile[] domains;
	public System.Collections.Generic.List<WordProfile> wordsSameLength;
	public System.Collections.Generic.List<WordProfile> wordsSameFirstLetter;
	public PowerupProfile[] powerups;

	public SaveProfile() {
	}
}
