using UnityEngine;

/// <summary>
/// Runs the board while it shows, as menu does for the menu: releases menu_pressed, runs
/// enter_time down with the black fade, and turns focus mode off when a schema starts anew.
/// It zooms and moves the cube (focus mode, pinch), and turns the how-to pages, whose example
/// the cube shows.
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
		if (_gamedata.instructions) {
			// The tap that opened the page set i_pressed; a new press after the fade turns it.
			if (!_input.get_click(0)) {
				_gamedata.i_pressed = false;
			} else if (!_gamedata.i_pressed && _gamedata.enter_time <= 0) {
				_gamedata.i_pressed = true;
				_gamedata.instructions_page++;
				if (_gamedata.get_string("str_i_page" + (_gamedata.instructions_page + 1).ToString()) != "----") {
					_gamedata.istruzioni_page(_gamedata.instructions_page);
					_gamedata.set_menu_page(3);
				} else {
					_gamedata.instructions = false;
					_gamedata.set_menu_page(0);
				}
			}
		}
		// The board shows in a game and as the how-to page's example.
		bool shows = _gamedata.cube_on || _gamedata.instructions;
		_gamedata.cubo.gameObject.SetActive(shows);
		if (_gamedata.cube_on) {
			if (_gamedata.immediate) {
				// The focus button: on zooms onto the selected cell, off goes back to zoom 1.
				_gamedata.immediate = false;
				if (_gamedata.focus_mode) {
					_gamedata.zoom_to = 2.5f;
					_gamedata.cube_pos_to = new Vector3(-_gamedata.selected_cell_pos.x, -_gamedata.selected_cell_pos.y, 0);
				} else {
					focus_off();
				}
				_gamedata.zoom = _gamedata.zoom_to;
				_gamedata.cube_pos = _gamedata.cube_pos_to;
			}
			// Outside focus mode a pinch scales the zoom it began at by how far the two points
			// moved apart.
			if (!_gamedata.focus_mode) {
				if (!_input.pinching) {
					_gamedata.scale_enter = _gamedata.zoom_to;
				} else {
					float from, to;
					if (Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.Android) {
						from = Vector2.Distance(_input.pinch_first, _input.pinch_start);
						to = Vector2.Distance(_input.pinch_end, _input.pinch_start);
					} else {
						from = Vector2.Distance(_input.pinch_a, _input.pinch_b);
						to = Vector2.Distance(_input.pinch_A, _input.pinch_B);
					}
					if (from > 0) _gamedata.zoom_to = _gamedata.scale_enter * to / from;
				}
			}
			_gamedata.zoom = Mathf.Lerp(_gamedata.zoom, _gamedata.zoom_to, Time.deltaTime * 8);
			_gamedata.cube_pos.x = Mathf.Lerp(_gamedata.cube_pos.x, _gamedata.cube_pos_to.x, Time.deltaTime * 8);
			_gamedata.cube_pos.y = Mathf.Lerp(_gamedata.cube_pos.y, _gamedata.cube_pos_to.y, Time.deltaTime * 8);

			if (!_input.get_click(0)) {
				_gamedata.menu_pressed = false;
			}
			if (_gamedata.enter_time > 0) _gamedata.enter_time -= Time.deltaTime*4;
			else _gamedata.enter_time = 0;
			_gamedata.black.GetComponent<Renderer>().material.color = new Color (0.0f, 0.0f, 0.0f, Mathf.SmoothStep (0.0f, 1.0f, _gamedata.enter_time));
		}
		if (shows) {
			_gamedata.cubo.localScale = new Vector3(_gamedata.scale.x * _gamedata.zoom, _gamedata.scale.y * _gamedata.zoom, _gamedata.cubo.localScale.z);
			_gamedata.cubo.localPosition = new Vector3(_gamedata.cube_pos.x, _gamedata.cube_pos.y, _gamedata.cubo.localPosition.z);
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
	/// Focus mode off, the focus big_button raised, and the cube back to zoom 1 at the centre.
	/// </summary>
	public void focus_off() {
		_gamedata.focus_mode = false;
		_gamedata.zoom_to = 1.0f;
		_gamedata.cube_pos_to = new Vector3(0.0f, 0.0f, 0.0f);
		_gamedata.btn_container.FindChild("btn_focus").gameObject.GetComponent<big_button>().down = false;
	}
}
