using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine and game_data.Instance() are static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the program's scene on a fresh engine and drives it as a user does.</summary>
public static class play {
	public static string prefs;

	/// <summary>A fresh engine, game_data and PlayerPrefs file (kept when keep_prefs), then the scene.</summary>
	public static void start(string lang = "en_US.UTF-8", bool keep_prefs = false) {
		Engine.Reset();
		Environment.SetEnvironmentVariable("LANG", lang);
		typeof(game_data).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		if (!keep_prefs) prefs = Path.GetTempFileName();
		PlayerPrefs.FilePath = prefs;
		host.build_scene();
		host.frames(0.5f);
	}

	public static game_data data { get { return game_data.Instance(); } }

	public static string text(string path) { return host.find(path + "/text").GetComponent<TextMesh>().text; }
	public static Color colour(string path) { return host.find(path + "/text").GetComponent<TextMesh>().color; }
	public static bool active(string path) { return host.find(path).gameObject.activeInHierarchy; }

	/// <summary>New game → easy → schema 0.</summary>
	public static void new_game() {
		host.tap("menu/main/btn_new");
		host.tap("menu/difficulty/btn_easy");
		host.tap("menu/levels/btn_1");
	}

	public static void enter(int cell, int digit, float dx = 0, float dy = 0) {
		host.tap("game/cubo/cell_" + cell, dx, dy);
		host.tap("game/button_container/btn_" + digit);
	}

	/// <summary>The cells the player fills in the current schema.</summary>
	public static List<int> free_cells() {
		var list = new List<int>();
		for (int i = 0; i < 108; i++) {
			if (solution(i) < 100) list.Add(i);
		}
		return list;
	}

	public static int solution(int cell) { return data.schemi[data.current_level * 16 + data.current_schema].numeri[cell]; }
}

/// <summary>Records the messages that reach its object.</summary>
public class recorder : MonoBehaviour {
	public List<string> got = new List<string>();
	void consumed(string sku) { got.Add("consumed " + sku); }
	void rate_rated() { got.Add("rate_rated"); }
	void rate_remind() { got.Add("rate_remind"); }
	void rate_declined() { got.Add("rate_declined"); }
	void button_click(int[] d) { got.Add("button_click " + d[0] + " " + d[1]); }
	void button_click_wrong(int[] d) { got.Add("button_click_wrong " + d[0]); }
}
