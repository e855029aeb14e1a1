// Test helpers: start the game as the example does (stand-in scene, server stand-in in process),
// tap like a player and read what the screen and the profile hold.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EngineStandIn;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.Extensions.DependencyInjection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play {
	static WebApplication server;
	public static string Prefs;

	public static Profile Profile { get { return App.Instance.myProfile; } }

	/// A start with fresh PlayerPrefs, or with those of an earlier start when keepPrefs is set.
	public static void Start(bool keepPrefs = false) {
		if (server == null) {
			server = GameServer.Create("http://127.0.0.1:0");
			server.StartAsync().Wait();
			string url = server.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First();
			Environment.SetEnvironmentVariable("WWW_SERVER", url);
			// The first request is slow (code loaded, connection made): make it before any test counts frames.
			WWW warmUp = new WWW("http://sync.example/moregames/moregames.xml");
			while (!warmUp.isDone) {
				System.Threading.Thread.Sleep(5);
			}
		}
		if (!keepPrefs) {
			if (Prefs != null) {
				File.Delete(Prefs);
			}
			Prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");
		}
		Environment.SetEnvironmentVariable("PLAYER_PREFS", Prefs);
		Host.LoadScene();
		Host.Run(1);
	}

	/// Changes the profile that the last start saved, as time or another device would.
	public static void EditSaved(Action<Newtonsoft.Json.Linq.JObject> edit) {
		Dictionary<string, string> prefs = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(Prefs));
		Newtonsoft.Json.Linq.JObject profile = Newtonsoft.Json.Linq.JObject.Parse(prefs["MY_PROFILE_SAVE_DATA"]);
		edit(profile);
		prefs["MY_PROFILE_SAVE_DATA"] = profile.ToString();
		File.WriteAllText(Prefs, Newtonsoft.Json.JsonConvert.SerializeObject(prefs));
	}

	/// Moves a saved date (a file time) back by that many days.
	public static void DaysAgo(string field, double days) {
		EditSaved(p => p[field] = (long)p[field] - (long)(days * 24 * 3600 * 10000000L));
	}

	public static void Tap(string path) {
		Host.Click(path);
	}

	public static void Wait(float seconds) {
		Host.Run(seconds);
	}

	public static GameObject Find(string path) {
		return Host.Find(path);
	}

	/// The path of the i-th copy of a repeated object, named as Unity names duplicates.
	public static string Nth(string path, int i) {
		return i == 0 ? path : path + " (" + i + ")";
	}

	public static string Text(string path) {
		GameObject go = Host.Find(path);
		Assert.True(go.activeInHierarchy, path + " is hidden");
		return go.GetComponent<UnityEngine.UI.Text>().text;
	}

	public static bool Visible(string path) {
		return Host.Find(path).activeInHierarchy;
	}

	public static bool Logged(string line) {
		return Host.Log.Contains(line);
	}

	/// Taps the visible key of each letter in turn.
	public static void TapLetters(string letters) {
		foreach (char c in letters) {
			int key = Array.FindIndex(Profile.keys, k => k.visible && k.letter == c.ToString());
			Assert.True(key >= 0, "no key for " + c);
			Tap(Nth("RootUI/Game/keys/key", key) + "/Button");
		}
	}

	/// Opens the powerups panel when it is closed, then taps the i-th powerup.
	public static void TapPowerup(int i) {
		if (!Visible("RootUI/Game/pws")) {
			Tap("RootUI/Game/btnPw");
		}
		Tap(Nth("RootUI/Game/pws/pwsItems/pw", i));
	}

	public static void SolveLevel() {
		TapLetters(Profile.crrWord.title);
		Wait(0.2f);
	}

	public static void NoErrors() {
		Assert.Empty(Host.Errors);
	}
}
