// The start: plays the engine's part. It builds the scene that Unity would load, runs frames of
// 1/30 s and reads commands from standard input: tap PATH [DX DY], key escape, wait SECONDS, show.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class host {

	public const float frame_time = 1f / 30f;

	public static void Main(string[] args) {
		build_scene();
		frames(0.5f);
		string line;
		while (!Application.HasQuit && (line = Console.ReadLine()) != null) {
			Console.Write(run(line));
		}
	}

	/// <summary>Runs one command line; gives what it prints.</summary>
	public static string run(string line) {
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return string.Empty;
		switch (w[0]) {
		case "tap":
			if (w.Length < 2 || find(w[1]) == null) return "no object " + (w.Length > 1 ? w[1] : string.Empty) + "\n";
			tap(w[1], w.Length > 3 ? number(w[2]) : 0f, w.Length > 3 ? number(w[3]) : 0f);
			return string.Empty;
		case "key":
			if (w.Length < 2 || w[1] != "escape") return "keys: escape\n";
			Input.PressKey(KeyCode.Escape);
			Engine.Step(frame_time);
			frames(0.5f);
			return string.Empty;
		case "wait":
			frames(w.Length > 1 ? number(w[1]) : 0f);
			return string.Empty;
		case "show":
			return show();
		}
		return "commands: tap PATH [DX DY], key escape, wait SECONDS, show\n";
	}

	private static float number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>Runs frames for that long, or until the program quits.</summary>
	public static void frames(float seconds) {
		for (float t = 0; t < seconds - 0.001f && !Application.HasQuit; t += frame_time) {
			Engine.Step(frame_time);
		}
	}

	/// <summary>
	/// Presses the mouse on the object at path for one frame, releases it on the next, then runs
	/// frames for 0.5 s. dx, dy move the point from its centre by that fraction of its size.
	/// </summary>
	public static void tap(string path, float dx = 0f, float dy = 0f) {
		Transform t = find(path);
		Vector3 p = t.position;
		Vector3 s = t.lossyScale;
		Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(p.x + dx * s.x, p.y + dy * s.y, 0));
		Input.SetMouseButton(0, true);
		Engine.Step(frame_time);
		Input.SetMouseButton(0, false);
		Engine.Step(frame_time);
		frames(0.5f);
	}

	/// <summary>The object at a path of names from a top-level object, as menu/main/btn_new.</summary>
	public static Transform find(string path) {
		string[] names = path.Split('/');
		Transform t = null;
		foreach (Transform root in Engine.Roots) {
			if (root.gameObject.name == names[0]) t = root;
		}
		for (int i = 1; i < names.Length && t != null; i++) {
			t = t.FindChild(names[i]);
		}
		return t;
	}

	/// <summary>Every active TextMesh that holds text (path, text, colour), then the active top-level objects.</summary>
	public static string show() {
		var o = new StringBuilder();
		var top = new StringBuilder("objects:");
		foreach (Transform root in Engine.Roots) {
			if (!root.gameObject.activeSelf) continue;
			show_texts(root, root.gameObject.name, o);
			top.Append(' ').Append(root.gameObject.name);
		}
		return o.Append(top).Append('\n').ToString();
	}

	private static void show_texts(Transform t, string path, StringBuilder o) {
		TextMesh tm = t.GetComponent<TextMesh>();
		if (tm != null && tm.text.Length > 0) {
			o.Append(path).Append("  \"").Append(tm.text).Append("\"  ");
			o.Append(string.Format(CultureInfo.InvariantCulture, "{0:0.##} {1:0.##} {2:0.##}\n", tm.color.r, tm.color.g, tm.color.b));
		}
		foreach (Transform child in t) {
			if (child.gameObject.activeSelf) show_texts(child, path + "/" + child.gameObject.name, o);
		}
	}

	// ------------------ the scene --------------------------

	/// <summary>Builds every object and component of the game's scene, with the scene's settings.</summary>
	public static void build_scene() {
		new GameObject("Main Camera").AddComponent<Camera>();

		GameObject menu = new GameObject("menu");
		menu.AddComponent<menu>();
		menu.AddComponent<input>();
		menu.AddComponent<ad_billing>();

		Transform main = add(menu.transform, "main", 0, 0, 1, 1).transform;
		string[] main_buttons = { "btn_new", "btn_resume", "btn_howto", "btn_lev", "btn_sch", "btn_best", "btn_credits" };
		int[] main_functions = { 101, 102, 104, 103, 0, 0, 0 };
		for (int i = 0; i < main_buttons.Length; i++) {
			menu_button(main, main_buttons[i], main_functions[i], 0, 2.4f - i, 4, 0.8f);
		}
		GameObject title = add(main, "title", 0, 4, 1, 0.25f);
		title.AddComponent<Renderer>();
		title.AddComponent<ratio_resize>();

		Transform difficulty = add(menu.transform, "difficulty", 0, 0, 1, 1).transform;
		menu_button(difficulty, "btn_level", 0, 0, 2, 4, 0.8f);
		menu_button(difficulty, "btn_easy", 201, 0, 1, 4, 0.8f);
		menu_button(difficulty, "btn_medium", 202, 0, 0, 4, 0.8f);
		menu_button(difficulty, "btn_hard", 203, 0, -1, 4, 0.8f);

		Transform levels = add(menu.transform, "levels", 0, 0, 1, 1).transform;
		for (int n = 0; n < 13; n++) {
			menu_button(levels, "btn_" + (n + 1), 301 + n, -1.9f + 1.9f * (n % 3), 3 - n / 3, 1.7f, 0.8f);
		}
		menu_button(levels, "btn_buy", 399, 0, -2.5f, 4, 0.8f);

		Transform instructions = add(menu.transform, "instructions", 0, 0, 1, 1).transform;
		text(add(instructions, "text_box", 0, 1, 5, 4).transform, "text");
		text(add(instructions, "tap_box", 0, -4, 5, 0.8f).transform, "text");

		Transform confirm = add(menu.transform, "confirm", 0, 0, 1, 1).transform;
		text(confirm, "text_abandon").transform.localPosition = new Vector3(0, 2, 0);
		menu_button(confirm, "btn_yes", 501, 0, 0.5f, 3, 0.8f);
		menu_button(confirm, "btn_no", 502, 0, -0.5f, 3, 0.8f);

		Transform quit = add(menu.transform, "quit", 0, 0, 1, 1).transform;
		text(quit, "text_abandon").transform.localPosition = new Vector3(0, 2.5f, 0);
		text(quit, "text_abandon2").transform.localPosition = new Vector3(0, 1.8f, 0);
		menu_button(quit, "btn_yes", 601, 0, 0.5f, 3, 0.8f);
		menu_button(quit, "btn_no", 602, 0, -0.5f, 3, 0.8f);

		GameObject game = new GameObject("game");
		game.AddComponent<game>();
		game.AddComponent<input>();

		Transform container = add(game.transform, "button_container", 0, 0, 1, 1).transform;
		menu_button(container, "btn_menu", 10, 2, 3.5f, 1, 0.4f).side_align = true;
		Transform options = add(container, "options_menu", 0, 0, 1, 1).transform;
		menu_button(options, "btn_back", 11, -1, -3.8f, 1.9f, 0.7f);
		menu_button(options, "btn_restart_menu", 12, 1, -3.8f, 1.9f, 0.7f);
		menu_button(options, "btn_solve", 23, -1, -4.6f, 1.9f, 0.7f);
		menu_button(options, "btn_restart", 24, 1, -4.6f, 1.9f, 0.7f);
		for (int d = 0; d < 6; d++) {
			button(container, "btn_" + (d + 1), -2.5f + d, -3, 0.8f, 0.7f).AddComponent<button>().function = d;
		}
		string[] big = { "btn_erase", "btn_focus", "btn_assist", "btn_sketch" };
		for (int b = 0; b < 4; b++) {
			GameObject bb = button(container, big[b], (b % 2 == 0) ? -2 : 2, (b < 2) ? 4 : -4, 1, 1);
			bb.AddComponent<align_to_borders>();
			big_button bt = bb.AddComponent<big_button>();
			bt.function = b;
			// The sketch button starts down, as sketch_mode starts on.
			bt.down = (b == 3);
		}

		// Three faces of 6×6 cells: two side by side above, one below. cubo's scale is
		// game_data.cube_scale (game sets it times the zoom), and its cells lie in its units.
		Vector3 cube_scale = new Vector3(8.4765f, 9.7f, 1.0f);
		Transform cubo = add(game.transform, "cubo", 0, 0, cube_scale.x, cube_scale.y).transform;
		float[] face_x = { -1.45f, 1.45f, 0 };
		float[] face_y = { 1.5f, 1.5f, -1.1f };
		for (int i = 0; i < 108; i++) {
			int f = i / 36, r = (i % 36) / 6, c = i % 6;
			GameObject cl = button(cubo, "cell_" + i, (face_x[f] + (c - 2.5f) * 0.4f) / cube_scale.x, (face_y[f] - (r - 2.5f) * 0.4f) / cube_scale.y, 0.38f / cube_scale.x, 0.38f / cube_scale.y);
			cl.AddComponent<cell>().index = i;
		}

		GameObject clock = add(game.transform, "clock", 0, 4.5f, 1, 1);
		clock.AddComponent<clock2>();
		text(clock.transform, "text").gameObject.AddComponent<choose_color>();

		Transform victory = add(game.transform, "victory", 0, 0, 1, 1).transform;
		menu_button(victory, "btn_time", 0, 0, 4.5f, 2, 0.8f);
		menu_button(victory, "btn_cng", 11, 0, 3.5f, 3, 0.6f);

		add(null, "black", 0, 0, 1, 1).AddComponent<Renderer>();
		add(null, "sfondo", 0, 0, 1, 1).AddComponent<Renderer>();
		add(null, "wsfondo", 0, 0, 1, 1).AddComponent<Renderer>();
	}

	private static GameObject add(Transform parent, string name, float x, float y, float w, float h) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, 0);
		go.transform.localScale = new Vector3(w, h, 1);
		return go;
	}

	private static TextMesh text(Transform parent, string name) {
		return add(parent, name, 0, 0, 1, 1).AddComponent<TextMesh>();
	}

	/// <summary>A button: Renderer, input and a child text with a TextMesh.</summary>
	private static GameObject button(Transform parent, string name, float x, float y, float w, float h) {
		GameObject go = add(parent, name, x, y, w, h);
		go.AddComponent<Renderer>();
		go.AddComponent<input>();
		text(go.transform, "text");
		return go;
	}

	private static btn_menu menu_button(Transform parent, string name, int function, float x, float y, float w, float h) {
		btn_menu b = button(parent, name, x, y, w, h).AddComponent<btn_menu>();
		b.function = function;
		return b;
	}
}
