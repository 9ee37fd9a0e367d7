using UnityEngine;

/// <summary>
/// One of the 108 cells of the board. A click selects it (in focus mode also the quarter hit);
/// its text shows the number, or the notes where bits has 8. While the how-to page shows, it
/// shows that page's example and a click selects nothing.
/// </summary>
public class cell : MonoBehaviour {

	public int index;
	public int[] allowed_neighbours = new int[8];

	private game_data _gamedata;
	private input _input;
	private TextMesh _text;

	void Start () {
		_gamedata = game_data.Instance();
		_input = gameObject.GetComponent<input>();
		_text = transform.FindChild("text").gameObject.GetComponent<TextMesh>();
		_gamedata.current_cells[index]._cell = this;

		// The up to eight cells around this one on its own 6×6 face; unused entries hold its own
		// index, which button skips.
		int face = index / 36;
		int row = (index % 36) / 6;
		int col = index % 6;
		int n = 0;
		for (int r = row - 1; r <= row + 1; r++) {
			for (int c = col - 1; c <= col + 1; c++) {
				if ((r != row || c != col) && r >= 0 && r < 6 && c >= 0 && c < 6) {
					allowed_neighbours[n++] = face * 36 + r * 6 + c;
				}
			}
		}
		for (; n < 8; n++) {
			allowed_neighbours[n] = index;
		}
	}

	void Update () {
		cell_data cd = _gamedata.instructions ? _gamedata.instructions_cells[index] : _gamedata.current_cells[index];

		// The digit buttons' guards; a given clue can't be selected, nor a cell of the how-to example.
		if ( _input.get_click(0) && _gamedata.press_over==-1 && _gamedata.big_press_over==-1 && _gamedata.options_on == false && _gamedata.enter_time <= 0.0f && (cd.bits & 1) == 0 && !_gamedata.instructions) {
			Vector2 pos = _input.get_click_pos();

			Vector3 offset = Camera.main.ScreenToWorldPoint ( new Vector3(pos.x,pos.y,0) );
			offset.x -= transform.position.x;
			offset.y -= transform.position.y;

			if ( Mathf.Abs(offset.x) < transform.lossyScale.x/2f && Mathf.Abs(offset.y) < transform.lossyScale.y/2f ) {
				_gamedata.selected_cell = index;
				_gamedata._sel_cell = this;
				if (_gamedata.focus_mode) {
					// Quarters: 0 top-left, 1 top-right, 2 bottom-left, 3 bottom-right.
					_gamedata.selected_sub_cell = ((offset.y < 0) ? 2 : 0) + ((offset.x > 0) ? 1 : 0);
				}
			}
		}

		string s = string.Empty;
		if ((cd.bits & 8) != 0) {
			for (int k = 0; k < 4; k++) {
				if (cd.notes[k] != 0) {
					s += ((s.Length > 0) ? " " : string.Empty) + cd.notes[k].ToString();
				}
			}
		} else if (cd.number != 0) {
			s = cd.number.ToString();
		}
		// Colour row per face: 0 a given clue, 2 a wrong entry while assist mode is on, else 1.
		int kind = 1;
		if ((cd.bits & 1) != 0) {
			kind = 0;
		} else if (((cd.bits & 4) != 0) && _gamedata.assist_mode) {
			kind = 2;
		}
		_text.text = s;
		_text.color = _gamedata.numbers_colors[(index / 36) * 3 + kind];
	}
}
