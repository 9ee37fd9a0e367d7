using UnityEngine;

/// <summary>
/// Runs the board while it shows, as menu does for the menu: releases menu_pressed, runs
/// enter_time down with the black fade, and turns focus mode off when a schema starts anew.
/// </summary>
public class game : MonoBehaviour {

	private game_data _gamedata;
	private input _input;
	private bool started_anew = false;

	void Start () {
		_gamedata = game_data.Instance();
		_input = gameObject.GetComponent<input>();
	}

	void Update () {
		if (started_anew) {
			started_anew = false;
			focus_off();
		}
		if (_gamedata.cube_on) {
			if (!_input.get_click(0)) {
				_gamedata.menu_pressed = false;
			}
			if (_gamedata.enter_time > 0) _gamedata.enter_time -= Time.deltaTime*4;
			else _gamedata.enter_time = 0;
			_gamedata.black.GetComponent<Renderer>().material.color = new Color (0.0f, 0.0f, 0.0f, Mathf.SmoothStep (0.0f, 1.0f, _gamedata.enter_time));
		}
	}

	/// <summary>
	/// game_data's constructor calls this before Instance() returns, so it only marks the start;
	/// the next Update turns focus mode off.
	/// </summary>
	public void start_game() {
		started_anew = true;
	}

	/// <summary>
	/// Focus mode off, and the focus big_button raised.
	/// </summary>
	public void focus_off() {
		_gamedata.focus_mode = false;
		_gamedata.btn_container.FindChild("btn_focus").gameObject.GetComponent<big_button>().down = false;
	}
}
