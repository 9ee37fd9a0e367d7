/*
 * Holds the puzzle game's shared state as a lazily created singleton and drives the scene objects
 * for the menu, the board, the clock and the victory panel. The constructor loads localized
 * strings and the instruction boards, finds the scene objects, restores the saved game from
 * PlayerPrefs and then opens main menu page 0. Each board is 108 byte values, kept per difficulty
 * level in blocks of 16 slots, so state for a board lives at index level * 16 + schema.
 * start_schema, solve and check_solved fill and check current_cells against that board, while save
 * and load write those cells, the flags and the best times to PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using System.IO;


/// <summary>
/// Reached through Instance(); the constructor dereferences objects found by name in the scene, so
/// the first call must come after those objects exist.
/// </summary>
public class game_data {
	public List<GoogleProductTemplate> products_list;
	public int instructions_page;
	public bool dragged;
	public bool zoomed;
	public int new_level;
	public int new_schema;
	public int confirm_intent;
	/// <summary>
	/// Allocated with 8 entries in the constructor; nothing shown here reads or writes it.
	/// </summary>
	public int[] allowed_neighbours;
	public float scale_enter;
	public Vector3 cube_pos;
	public Vector3 cube_pos_to;
	public Vector3 scale;
	/// <summary>
	/// Bit mask with one bit per level: bit (1 &lt;&lt; level) set hides that level's buy button on
	/// menu page 2, so level 2 bought gives the value 4.
	/// </summary>
	public int schema_purchased;
	public bool pressed;
	public bool menu_pressed;
	public int pressed_cell;
	public int pressed_sub_cell;
	/// <summary>
	/// Per-board value indexed level * 16 + schema, handed to the clock2 component when the board
	/// opens; slots 13 to 15 of each level keep 0.
	/// </summary>
	public float[] schema_tempi;
	/// <summary>
	/// Zero or below means no record yet, which is also what PlayerPrefs returns for a key never
	/// saved.
	/// </summary>
	public float[] best_times;
	public schema[] schemi;
	public schema[] istruzioni;
	public bool options_on;
	public float current_timer;
	public bool solved;
	public int current_level;
	public int current_schema;
	/// <summary>
	/// The 108 cells of the board in play; bit 0 of bits marks a given cell, whose number comes
	/// from the puzzle and not from the player.
	/// </summary>
	public cell_data[] current_cells;
	public cell_data[] instructions_cells;
	/// <summary>
	/// Only indices 0 to 8 are assigned; they cycle grey, blue, red by index mod 3, and indices 9
	/// to 11 stay at the default color.
	/// </summary>
	public Color[] numbers_colors;
	public float enter_time;
	public Transform menu;
	public Transform cubo;
	public Transform clock;
	public Transform victory;
	public Transform _game;
	public Transform sfondo;
	public Transform wsfondo;
	public Transform btn_container;
	public Transform black;
	public bool playing;
	public bool best_time;
	public int menu_page;
	public bool i_pressed;
	public bool instructions;
	public bool focus_mode;
	public bool assist_mode;
	public Vector3 selected_cell_pos;
	public bool immediate;
	public cell _sel_cell;
	public bool cube_on;
	public bool victory_on;
	private locale_string[] strings;
	public float zoom = 1.0f;
	public float zoom_to = 1.0f;
	public int focus_cell = -1;
	public int selected_cell = -1;
	public int selected_sub_cell = -1;
	public Vector3 cube_scale = new Vector3(8.4765f, 9.7f, 1.0f);
	public int press_over = -1;
	public int big_press_over = -1;
	public bool sketch_mode = true;

	private static game_data _instance = null;
	/// <summary>
	/// The victory_on guard makes repeated calls harmless, so a second solve check cannot overwrite
	/// the best time or save twice.
	/// </summary>
	public void game_victory_on() {
		if (!victory_on) {
			playing = false;
			victory_on = true;

			clock.gameObject.SetActive(false);
			victory.gameObject.SetActive(true);
			// Splits the timer in seconds into h:mm:ss; 3725.4 gives hh 1, mm (3725 / 60) % 60 =
			// 2, ss 5, printed as "1:02:05".
			int hh = (int)(current_timer / 3600);
			int mm = (int)(current_timer / 60) % 60;
			int ss = (int)(current_timer % 60);

			victory.FindChild("btn_time").FindChild("text").gameObject.GetComponent<TextMesh>().text = string.Format("{0:D1}:{1:D2}:{2:D2}", hh, mm, ss);

			float bt = best_times[current_schema + current_level * 16];
			// A new record is taken when the time beats the stored one or when no record exists
			// yet.
			if ((current_timer < bt) || (bt <= 0.0f)) {
				best_times[current_schema + current_level * 16] = current_timer;
				best_time = true;

			}


			btn_container.gameObject.SetActive(false);


			// playing was set to false above, so the saved state restarts the board fresh on the
			// next launch.
			save_times();
			save();

		}
	}
	public void game_cube_on() {
		cube_on = true;
		cubo.gameObject.SetActive(true);
		clock.gameObject.SetActive(true);
		victory.gameObject.SetActive(false);
		// Uses the same level * 16 + schema index as best_times; hard schema 3 reads slot 35.
		clock.gameObject.GetComponent<clock2>().scheme_time = schema_tempi[current_schema + 16 * (current_level )];
		btn_container.gameObject.SetActive(true);
	}
	public void game_cube_off() {
		cube_on = false;
		options_on = false;
		cubo.gameObject.SetActive(false);
		clock.gameObject.SetActive(false);
		victory.gameObject.SetActive(false);
		btn_container.gameObject.SetActive(false);
	}
	/// <summary>
	/// Pages are -1 (all hidden), 0 main, 1 difficulty, 2 board list, 3 instructions, 4 confirm, 5
	/// quit, and each case sets the active flag of every panel it touches.
	/// </summary>
	public void set_menu_page(int pg) {
		menu_pressed = true;
		menu_page = pg;
		enter_time = 1.25f;
		// Unity's SmoothStep clamps t, so enter_time 1.25 gives alpha 1 and the black overlay
		// starts fully opaque.
		black.GetComponent<Renderer>().material.color = new Color(0.0f, 0.0f, 0.0f, Mathf.SmoothStep(0.0f, 1.0f, enter_time));

		switch (pg) {
		case -1:
			this.menu.FindChild("main").gameObject.SetActive(false);
			this.menu.FindChild("levels").gameObject.SetActive(false);
			this.menu.FindChild("difficulty").gameObject.SetActive(false);
			this.menu.FindChild("instructions").gameObject.SetActive(false);
			this.menu.FindChild("confirm").gameObject.SetActive(false);
			break;
		case 0:
			this.menu.FindChild("main").gameObject.SetActive(true);
			this.menu.FindChild("levels").gameObject.SetActive(false);
			this.menu.FindChild("difficulty").gameObject.SetActive(false);

			var v = this.menu.FindChild("main").FindChild("btn_lev");
			switch (current_level) {
			case 0:
				v.FindChild("text").gameObject.GetComponent<TextMesh>().text = get_string("str_easy");
				break;
			case 1:
				v.FindChild("text").gameObject.GetComponent<TextMesh>().text = get_string("str_medium");
				break;
			case 2:
				v.FindChild("text").gameObject.GetComponent<TextMesh>().text = get_string("str_hard");
				break;
			}

			if (current_schema == 0) {
				this.menu.FindChild("main").FindChild("btn_sch").FindChild("text").gameObject.GetComponent<TextMesh>().text = get_string("str_free");
			} else {
				this.menu.FindChild("main").FindChild("btn_sch").FindChild("text").gameObject.GetComponent<TextMesh>().text = current_schema.ToString();
			}

			// The best time shown belongs to the currently chosen level and board, so callers that
			// change either need to reopen page 0 to refresh it.
			float bt = best_times[current_schema + current_level*16];
			if (bt <= 0.0f) {
				this.menu.FindChild("main").FindChild("btn_best").FindChild("text").gameObject.GetComponent<TextMesh>().text = get_string("str_best") + " --:--:--";
			} else {
				int bthh = (int)(bt / 3600);
				int btmm = (int)(bt / 60) % 60;
				int btss = (int)(bt % 60);

				this.menu.FindChild("main").FindChild("btn_best").FindChild("text").gameObject.GetComponent<TextMesh>().text = get_string("str_best") + " " + string.Format("{0:D1}:{1:D2}:{2:D2}", bthh, btmm, btss);
			}

			if (best_time) {
				this.menu.FindChild("main").FindChild("btn_best").gameObject.GetComponent<btn_menu>().state = 1;

			}else{
				this.menu.FindChild("main").FindChild("btn_best").gameObject.GetComponent<btn_menu>().state = 0;

			}

			this.menu.FindChild("main").FindChild("btn_resume").GetComponent<btn_menu>().state = (playing) ? 1 : 0;
			this.menu.FindChild("instructions").gameObject.SetActive(false);
			this.menu.FindChild("confirm").gameObject.SetActive(false);
			this.menu.FindChild("quit").gameObject.SetActive(false);
			break;
		case 1:
			this.menu.FindChild("main").gameObject.SetActive(false);
			this.menu.FindChild("levels").gameObject.SetActive(false);
			this.menu.FindChild("difficulty").gameObject.SetActive(true);
			this.menu.FindChild("instructions").gameObject.SetActive(false);
			this.menu.FindChild("confirm").gameObject.SetActive(false);
			this.menu.FindChild("quit").gameObject.SetActive(false);
			break;
		case 2:
			this.menu.FindChild("main").gameObject.SetActive(false);
			// Labels thirteen buttons: btn_1 shows the free string and btn_2 to btn_13 show 1 to
			// 12.
			for (int n = 0; n < 13; n++) {
				var t = this.menu.FindChild("levels");
				var ss = "btn_" + (n + 1).ToString();
				if (n == 0) {
					t.FindChild(ss).FindChild("text").gameObject.GetComponent<TextMesh>().text = get_string("str_free");
				} else {
					t.FindChild(ss).FindChild("text").gameObject.GetComponent<TextMesh>().text = n.ToString();
				}

				string prc = string.Empty;
				var scm_sku = new string[3] {
					"schemi_facile",
					"schemi_medio",
					"schemi_difficile"
				};
				// Looks up the price for the current level's SKU; if the list is null or has no
				// match, the buy label shows the text without a price.
				if (products_list != null) {
					for (int i = 0; i < products_list.Count; i++) {
						var pt = products_list[i];
						if (string.Compare(pt.SKU, scm_sku[current_level]) == 0) {
							prc = pt.price;
							break;
						}
					}
				}

				string sat = get_string("str_buy") + " " + prc;
				t.FindChild("btn_buy").FindChild("text").gameObject.GetComponent<TextMesh>().text = sat;
				t.FindChild("btn_buy").gameObject.SetActive(((schema_purchased & (1<<(current_level))) != 0) ? false : true);
			}

			this.menu.FindChild("levels").gameObject.SetActive(true);
			this.menu.FindChild("difficulty").gameObject.SetActive(false);
			this.menu.FindChild("instructions").gameObject.SetActive(false);
			this.menu.FindChild("confirm").gameObject.SetActive(false);
			this.menu.FindChild("quit").gameObject.SetActive(false);
			break;
		case 3:
			this.menu.FindChild("main").gameObject.SetActive(false);
			this.menu.FindChild("levels").gameObject.SetActive(false);
			this.menu.FindChild("difficulty").gameObject.SetActive(false);
			this.menu.FindChild("instructions").gameObject.SetActive(true);
			var p = this.menu.FindChild("instructions");
			p.FindChild("tap_box").gameObject.SetActive(false);
			var page_key = "str_i_page" + (instructions_page + 1).ToString();
			p.FindChild("text_box").FindChild("text").gameObject.GetComponent<TextMesh>().text = get_string(page_key);
			p.FindChild("tap_box").FindChild("text").gameObject.GetComponent<TextMesh>().text = get_string("str_i_tap");

			// Only the first instructions page shows the tap hint box.
			switch (instructions_page) {
			case 0:
				p.FindChild("tap_box").gameObject.SetActive(true);
				break;
			}

			this.menu.FindChild("confirm").gameObject.SetActive(false);
			this.menu.FindChild("quit").gameObject.SetActive(false);
			break;
		case 4:
			this.menu.FindChild("main").gameObject.SetActive(false);
			this.menu.FindChild("levels").gameObject.SetActive(false);
			this.menu.FindChild("difficulty").gameObject.SetActive(false);
			this.menu.FindChild("instructions").gameObject.SetActive(false);
			this.menu.FindChild("confirm").gameObject.SetActive(true);
			this.menu.FindChild("quit").gameObject.SetActive(false);
			break;
		case 5:
			this.menu.FindChild("main").gameObject.SetActive(false);
			this.menu.FindChild("levels").gameObject.SetActive(false);
			this.menu.FindChild("difficulty").gameObject.SetActive(false);
			this.menu.FindChild("instructions").gameObject.SetActive(false);
			this.menu.FindChild("confirm").gameObject.SetActive(false);
			this.menu.FindChild("quit").gameObject.SetActive(true);
			break;
		}

	}
	public game_data() {
		// The language pack is a JSON array: element 0 is the record count, records start at
		// element 6 and each has 6 fields, so field j of record i sits at 6 + i * 6 + j; record 2,
		// field 1 is element 19.
		object objFile =  Resources.Load("language_pack");
		if (objFile != null) {
			var ss = objFile.ToString();
			ArrayList myList = (ArrayList)MiniJSON.jsonDecode(ss);
			int count = int.Parse(myList[0].ToString());

			int fields = 6;
			int first = fields;
			strings = new locale_string[count];
			for (int i = 0; i < count; i++) {
				// Nine placeholder slots, of which only the first six are overwritten and passed
				// on.
				string[] entry = {"a", "b", "c", "d", "e", "f", "g", "h", "i"};
				for (int j = 0; j < fields; j++) {
					entry[j] = myList[first + (i * fields) + j].ToString();
				}
				strings[i] = new locale_string();
				strings[i]._locale_string(entry[0], entry[1], entry[2], entry[3], entry[4], entry[5]);
			}
		} else {
			Debug.Log ("missing language_pack !!");
		}
		allowed_neighbours = new int[8];
		scale = cube_scale;



		// numbers init
		numbers_colors = new Color[12];
		numbers_colors[0] = new Color(0.1f, 0.1f, 0.1f, 1.0f);
		numbers_colors[3] = new Color(0.3f, 0.3f, 0.3f, 1.0f);
		numbers_colors[6] = new Color(0.2f, 0.2f, 0.2f, 1.0f);

		numbers_colors[1] = new Color(0.0f, 0.3f, 0.6f, 1.0f);
		numbers_colors[4] = new Color(0.0f, 0.3f, 0.8f, 1.0f);
		numbers_colors[7] = new Color(0.0f, 0.3f, 0.7f, 1.0f);

		numbers_colors[2] = new Color(0.7f, 0.0f, 0.0f, 1.0f);
		numbers_colors[5] = new Color(0.9f, 0.0f, 0.0f, 1.0f);
		numbers_colors[8] = new Color(0.8f, 0.0f, 0.0f, 1.0f);


		// Both boards are 108 cells, matching the 108 bytes read per puzzle.
		current_cells = new cell_data[108];
		for (int i = 0; i < 108; i++) {
			current_cells[i] = new cell_data();
		}

		instructions_cells = new cell_data[108];
		for (int i = 0; i < 108; i++) {
			instructions_cells[i] = new cell_data();
		}

		// 48 slots are 3 levels times 16 boards.
		best_times = new float[48];


		schemi = new schema[48];
		istruzioni = new schema[6];

		schema_tempi = new float[48];

		// easy
		schema_tempi[0] = 10.0f;
		schema_tempi[1] = 15.0f;
		schema_tempi[2] = 10.0f;
		schema_tempi[3] = 10.0f;
		schema_tempi[4] = 10.0f;
		schema_tempi[5] = 15.0f;
		schema_tempi[6] = 20.0f;
		schema_tempi[7] = 15.0f;
		schema_tempi[8] = 10.0f;
		schema_tempi[9] = 15.0f;
		schema_tempi[10] = 15.0f;
		schema_tempi[11] = 15.0f;
		schema_tempi[12] = 15.0f;
		//medium
		schema_tempi[16] = 20.0f;
		schema_tempi[17] = 20.0f;
		schema_tempi[18] = 20.0f;
		schema_tempi[19] = 20.0f;
		schema_tempi[20] = 20.0f;
		schema_tempi[21] = 25.0f;
		schema_tempi[22] = 20.0f;
		schema_tempi[23] = 20.0f;
		schema_tempi[24] = 25.0f;
		schema_tempi[25] = 25.0f;
		schema_tempi[26] = 25.0f;
		schema_tempi[27] = 25.0f;
		schema_tempi[28] = 20.0f;
		//hard
		schema_tempi[32] = 55.0f;
		schema_tempi[33] = 30.0f;
		schema_tempi[34] = 40.0f;
		schema_tempi[35] = 55.0f;
		schema_tempi[36] = 35.0f;
		schema_tempi[37] = 35.0f;
		schema_tempi[38] = 35.0f;
		schema_tempi[39] = 45.0f;
		schema_tempi[40] = 35.0f;
		schema_tempi[41] = 20.0f;
		schema_tempi[42] = 55.0f;
		schema_tempi[43] = 35.0f;
		schema_tempi[44] = 35.0f;

		for (int i = 0; i < 48; i++) {
			schemi[i] = new schema();
		}
		for (int i = 0; i < 6; i++) {
			istruzioni[i] = new schema();
		}
		// The instruction boards must be parsed before istruzioni_page copies one into
		// instructions_cells.
		read_istruzioni();
		istruzioni_page(0);

		// ------------------ INIT --------------------------
		menu = GameObject.Find("menu").transform;
		_game = GameObject.Find("game").transform;	
		btn_container = _game.FindChild("button_container").transform;
		cubo = _game.FindChild("cubo").transform;
		clock = _game.FindChild("clock").transform;
		victory = _game.FindChild("victory").transform;
		black = GameObject.Find("black").transform;

		menu.gameObject.SetActive(true);
		game_cube_off();
		victory.FindChild("btn_cng").FindChild("text").gameObject.GetComponent<TextMesh>().text = get_string("str_congra");
		btn_container.FindChild("btn_menu").FindChild("text").gameObject.GetComponent<TextMesh>().text = get_string("str_menu");
		btn_container.FindChild("btn_menu").gameObject.SetActive(false);
		btn_container.FindChild("options_menu").gameObject.SetActive(false);
		btn_container.gameObject.SetActive(false);

		sfondo = GameObject.Find("sfondo").transform;
		wsfondo = GameObject.Find("wsfondo").transform;

		// Saved level, board, timer and best times must be loaded before page 0 is built, since
		// that page reads them.
		load();
		set_menu_page(0);
		// A game saved as in progress keeps its restored cells and timer through soft_restart;
		// otherwise restart reloads the board from its asset and zeroes the timer.
		if (playing == false) {
			restart();
		} else {
			soft_restart();
		}
	}
	/// <summary>
	/// Resets view and victory state without touching the cells or the timer, then hands over to
	/// the game component.
	/// </summary>
	public void soft_restart() {
		solved = false;
		victory_on = false;
		victory.gameObject.SetActive(false);
		selected_cell = -1;
		enter_time = 1.25f;
		cube_pos = cube_pos_to = new Vector3(0.0f, 0, 0);
		zoom = zoom_to = 1.0f;
		_game.GetComponent<game>().start_game();
	}
	/// <summary>
	/// start_schema runs before start_game so the game component sees the fresh board.
	/// </summary>
	public void restart() {
		solved = false;
		victory_on = false;
		victory.gameObject.SetActive(false);
		selected_cell = -1;
		current_timer = 0.0f;
		start_schema(current_level, current_schema);
		enter_time = 1.25f;
		cube_pos = cube_pos_to = new Vector3(0.0f, 0, 0);
		zoom = zoom_to = 1.0f;
		_game.GetComponent<game>().start_game();
	}
	/// <summary>
	/// Page np reads instruction board np + 1, so page 0 shows istruzioni[1].
	/// </summary>
	public void istruzioni_page(int np) {
		np += 1;
		for (int i = 0; i < 108; i++) {
			instructions_cells[i].number = istruzioni[np].numeri[i];
			if (instructions_cells[i].number != 0) {
				// Marks non-zero cells as given; bits of zero cells are left as they were.
				instructions_cells[i].bits |= 1;
			}
		}
	}
	public void check_solved() {
		bool mismatch;
		int m;
		mismatch = false;
		for (int i = 0; i < 108; i++) {
			m = schemi[current_level*16 + current_schema].numeri[i];
			// Values of 100 or more are skipped, since they are givens already placed by
			// start_schema; any other value must equal the player's number.
			if ((m < 100) && (current_cells[i].number != m)) {
				mismatch = true;
				break;
			}
		}
		if (mismatch == false) {
			solved = true;
			selected_cell = -1;
			game_victory_on();
		}

	}
	public void solve() {
		int ms;
		selected_cell = -1;
		for (int i = 0; i < 108; i++) {
			ms = schemi[current_level*16 + current_schema].numeri[i];
			// Givens are stored with 100 added, so 107 fills in 7 while a plain 4 fills in 4.
			current_cells[i].number = (ms > 100) ? (byte)(ms - 100) : (byte)(ms);
			// Clears bit 0x08 on every cell; load zeroes a cell's notes when that bit is clear.
			current_cells[i].bits &= (~0x08);
		}
	}
	public void start_schema(int nl, int ns) {
		int k;
		string n;
		n = string.Empty;
		switch (nl) {
		case 0:
			// Level 0 schema 0 loads the resource "e_1".
			n = "e_" + (ns + 1).ToString();
			break;
		case 1:
			n = "m_" + (ns + 1).ToString();
			break;
		case 2:
			n = "h_" + (ns + 1).ToString();
			break;
		}
		// If the asset does not load, the method logs and returns with current_cells unchanged.
		var objFile = Resources.Load(n) as TextAsset;
		if (objFile == null) {
			Debug.Log("problem with asset " + n);
			return;
		}
		var stream = new MemoryStream(objFile.bytes);
		var reader = new BinaryReader(stream);
		byte[] a = reader.ReadBytes(108);
		for (int i = 0; i < 108; i++) {
			schemi[ nl * 16 + ns].numeri[i] = a[i];
		}
		for (int i = 0; i < 108; i++) {
			int m = schemi[ nl * 16 + ns].numeri[i];
			// A value above 100 is a given shown from the start (105 shows 5); every other cell
			// starts empty with bit 0 clear.
			current_cells[i].number = (m > 100) ? (byte)(m - 100) : (byte)(0);
			current_cells[i].bits = 0;
			if (current_cells[i].number != 0) {
				current_cells[i].bits |= 1;
			}

			for (k = 0; k < 4; k++) {
				current_cells[i].notes[k] = 0;
			}
		}
	}

	public void load() {
		string nms, nts, bts;
		nms = PlayerPrefs.GetString("nms");
		nts = PlayerPrefs.GetString("nts");
		bts = PlayerPrefs.GetString("bts");

		current_level = PlayerPrefs.GetInt("lev");
		current_schema = PlayerPrefs.GetInt("sch");
		current_timer = PlayerPrefs.GetFloat("tm");

		schema_purchased = PlayerPrefs.GetInt("sch_pch");

		// save writes each list with a trailing comma, so the split arrays hold one empty extra
		// entry; an empty preference splits into a single entry and the restore below is skipped.
		string[] values = nms.Split(","[0]);
		string[] notes_values = nts.Split(","[0]);
		string[] bits_values = bts.Split(","[0]);

		// The board is reloaded first so that givens come from the puzzle; saved values then
		// overlay only the player's cells.
		start_schema(current_level, current_schema);

		if ((values.Length >= 36) && (notes_values.Length >= 36) && (bits_values.Length >= 36)) {
			for (int i = 0; i < 108; i++) {
				// Bits are restored before the checks, so a cell's saved bit 0 decides whether its
				// saved number and notes are used.
				current_cells[i].bits = int.Parse(bits_values[i]);

				// Notes are stored four per cell, so cell i reads entries i * 4 to i * 4 + 3.
				if ((current_cells[i].bits & 1) == 0) {
					current_cells[i].number = (byte)int.Parse(values[i]);
					for (int j = 0; j < 4; j++) {
						current_cells[i].notes[j] = (byte)int.Parse(notes_values[i * 4 + j]);
					}
				}
				// When bit 0x08 is clear, the cell's notes are zeroed even if they were restored
				// just above.
				if ((current_cells[i].bits & 0x08) == 0) {
					for (int j = 0; j < 4; j++) {
						current_cells[i].notes[j] = 0;
					}
				}
			}
		}


		int m = PlayerPrefs.GetInt("pl");
		playing = (m == 0) ? false : true;

		for (int i = 0; i < 48; i++) {
			// Best times use keys tm_0 to tm_47, the same names save_times writes.
			string ss = string.Format("tm_{0:D1}", i);
			best_times[i] = PlayerPrefs.GetFloat(ss);

		}
	}
	public void save_times() {
		for (int i = 0; i < 48; i++) {
			string ss = string.Format("tm_{0:D1}", i);
			PlayerPrefs.SetFloat(ss, best_times[i]);
		}
	}
	/// <summary>
	/// Writes the purchase mask, the cells as comma-separated lists, the playing flag, the level,
	/// the board and the timer, then flushes with PlayerPrefs.Save.
	/// </summary>
	public void save() {
		PlayerPrefs.SetInt("sch_pch", schema_purchased);
		string nms, nts, bts;

		nms = string.Empty;
		nts = string.Empty;
		bts = string.Empty;

		for (int i = 0; i < 108; i++) {
			nms += current_cells[i].number + ",";
			for (int j = 0; j < 4; j++) {
				nts += current_cells[i].notes[j] + ",";
			}
			bts += current_cells[i].bits + ",";
		}

		PlayerPrefs.SetString("nms", nms);
		PlayerPrefs.SetString("nts", nts);
		PlayerPrefs.SetString("bts", bts);

		PlayerPrefs.SetInt("pl", (playing) ? 1 : 0);

		PlayerPrefs.SetInt("lev", current_level);
		PlayerPrefs.SetInt("sch", current_schema);
		PlayerPrefs.SetFloat("tm", current_timer);
		PlayerPrefs.Save();


	}

	public static game_data Instance() {
		if (_instance == null) {
			_instance = new game_data();
		}
		return _instance;
	}
	/// <summary>
	/// Linear search by name; Italian, Russian and Spanish read columns 1 to 3, every other system
	/// language reads column 0, and an unknown name returns "----".
	/// </summary>
	public string get_string(string nm) {
		SystemLanguage ll;
		ll = Application.systemLanguage;
		for (int i = 0; i < strings.Length; i++) {
			if (strings[i].name == nm) {
				switch (ll) {
				case SystemLanguage.Italian: 
					return strings[i].text[1];
				case SystemLanguage.Russian:
					return strings[i].text[2];
				case SystemLanguage.Spanish:
					return strings[i].text[3];
				}
				return strings[i].text[0];
			}
		}
		return "----";
	}

	void read_script() {
		var objFile = Resources.Load("e_1") as TextAsset;
		var stream = new MemoryStream(objFile.bytes);
		var reader = new BinaryReader(stream);
		byte[] k = reader.ReadBytes(108);
		for (int i = 0; i < 108; i++) {
			schemi[0].numeri[i] = k[i];
		}
	}

	/// <summary>
	/// Parses a text asset in which each non-header line is one row of six values for each
	/// instruction board, kept side by side on the line.
	/// </summary>
	void read_istruzioni() {
		var ss = string.Empty;
		TextAsset objFile = Resources.Load("istruzioni") as TextAsset;
		if (objFile) {
			ss = objFile.ToString();
			if (ss.Length <= 0) {
				return;
			}
		} else {
			return;
		}
		if (ss.Length > 0) {
			string[] lines;
			// Splitting on newline only leaves carriage returns, which are stripped from each line
			// below.
			lines = ss.Split("\n"[0]);


			int row = 0;
			for (int i = 0; i < lines.Length; i++) {
				string s = lines[i];
				s = s.Replace("\n", string.Empty);
				s = s.Replace("\r", string.Empty);

				// Any line containing "Schema" or "schema" is a header and is skipped without
				// advancing the row.
				if ((s.Contains("Schema")) || (s.Contains("schema"))) {
					continue;
				}
				byte[] values = new byte[90];
				int count = 0;
				for (int j = 0; j < s.Length; j++) {
					// An x or X together with the character after it is skipped without producing
					// a value.
					if ((s[j] == 'x') || (s[j] == 'X')) {
						j++;
						continue;
					}
					// Each field starts as "0", so an empty field such as the one between ",,"
					// parses as 0, and "7" becomes "07", which is 7.
					var field = "0";
					for (; j < s.Length; j++) {
						if (s[j] == '\n') 
							break;

						if (s[j] == '\r') 
							break; 

						if ((s[j] == 'X') || (s[j] == 'x')) {
							j++;
							break;
						}

						if (s[j] == ',') 
							break;

						field += s[j].ToString();
					}
					values[count++] = byte.Parse(field);
				}
				var logged = string.Empty;
				for (int j = 0; j < count; j++) {
					logged += "[" + values[j].ToString() + "] ";
				}

				for (int j = 0; j < count; j++) {
					// Value j goes to board j / 6 at column j % 6 of the current row; with row 2
					// and j = 13, the value lands in istruzioni[2].numeri[13].
					int p = (j % 6) + row * 6;
					istruzioni[j / 6].numeri[p] = values[j];
				}
				Debug.Log ("numbers : " + logged);
				// The row advances for every line that is not a header, including empty ones.
				row++;
			}
		}
	}

}
