/*
 * Drives one toolbar button whose function value picks erase (0), focus mode (1), assist mode (2)
 * or sketch mode (3). Each frame it sets its sprite from a shared texture sheet. On a click inside
 * its bounds, when no other press, options screen or entry delay is active, it changes the shared
 * game_data and saves it. big_press_over records the button being held, so a held click fires the
 * action only once; it returns to -1 on any frame when get_click(0) reports false.
 */
using UnityEngine;

public class big_button : MonoBehaviour {
	public int function;
	public int state;
	public bool down;
	private game_data _gamedata;
	private input _input;
	// Use this for initialization
	void Start () {
		_gamedata = game_data.Instance();
		_input = gameObject.GetComponent<input>();
	
	}
	
	// Update is called once per frame
	void Update () {
        // down_flag is always true, so down ^= down_flag simply toggles down.
        bool down_flag = true;
        state = 1;
		if( _gamedata.big_press_over == function || down ) {
			state = 2;
		}
		// The column is 0.648 plus state widths, and the row counts down from the top by function.
		// With a scale of 0.1, function 2 and state 2, the offset is (0.848, 0.7).
		GetComponent<Renderer>().material.mainTextureOffset = new Vector2( 0.648f + state*GetComponent<Renderer>().material.mainTextureScale.x, 1f - GetComponent<Renderer>().material.mainTextureScale.y * (function + 1) );
		 
		
		
		if( _input.get_click(0) ) 	{
			Vector2 pos = _input.get_click_pos();
			// The click becomes world space relative to the button centre, and the tests below
			// treat localScale as the button's full size.
			Vector3 offset = Camera.main.ScreenToWorldPoint( new Vector3(pos.x, pos.y  ,0));
			offset.x -= transform.position.x;
			offset.y -= transform.position.y;
			if( _gamedata.big_press_over == -1 && _gamedata.press_over == -1 && !_gamedata.options_on
               && _gamedata.enter_time <= 0 ) { // if pressed select
				if( Mathf.Abs(offset.x) < transform.localScale.x/2 ) {
					if( Mathf.Abs(offset.y) < transform.localScale.y/2 ) {
						// testing pos
                        switch( function ) {
                            case 0:
                                // erase some cell  
                                if( _gamedata.selected_cell != -1 ) {
									// Focus mode clears only the selected sub-cell's note;
									// otherwise all four notes, the number and bit value 8 of bits
									// are cleared.
									if( _gamedata.focus_mode ) {
										_gamedata.current_cells[ _gamedata.selected_cell].notes[_gamedata.selected_sub_cell] = 0;
									} else {
										for( int i=0;i<4;i++) {
											_gamedata.current_cells[ _gamedata.selected_cell].notes[i] = 0;
										}
										_gamedata.current_cells[ _gamedata.selected_cell].number = 0;
										_gamedata.current_cells[ _gamedata.selected_cell].bits &= ~8;
									}
                                }
                            break;
                            case 1:
                                // edit mode reset
                                
                                if( _gamedata.selected_cell != -1 ) {
                                    down ^= down_flag;
                                    // Turning focus on records the selected cell and copies its
                                    // eight allowed_neighbours into game_data.
                                    if( down ) {
                                        _gamedata.focus_cell = _gamedata.selected_cell;
                                        for( int i =0; i < 8;i++) {
                                            _gamedata.allowed_neighbours[i] = _gamedata.current_cells[ _gamedata.selected_cell]._cell.allowed_neighbours[i];
                                        }
                                    }
                                    _gamedata.selected_sub_cell = 0;
                                    _gamedata.selected_cell_pos = new Vector3( _gamedata._sel_cell.transform.localPosition.x*_gamedata._sel_cell.transform.parent.localScale.x/_gamedata.zoom*2.5f,_gamedata._sel_cell.transform.localPosition.y*_gamedata._sel_cell.transform.parent.localScale.y/_gamedata.zoom*2.5f,1);
                                }
                                // This runs even without a selected cell, in which case down is
                                // unchanged and focus_mode simply takes its current value.
                                _gamedata.focus_mode = down;
                                _gamedata.immediate = true;
                            break;
                            case 2:
                                // mode check
                                down ^= down_flag;
                                _gamedata.assist_mode = down;
                            break;
                            case 3:
                                down ^= down_flag;
                                _gamedata.sketch_mode = down;
								// Sketch mode swaps which of the two background objects is active.
								if(_gamedata.sketch_mode ) {
									_gamedata.sfondo.gameObject.SetActive(false);
									_gamedata.wsfondo.gameObject.SetActive(true);
								} else {
									_gamedata.sfondo.gameObject.SetActive(true);
									_gamedata.wsfondo.gameObject.SetActive(false);
								}
                            break;
                            default:

                            break;
                        }
						// Set for every function value, so any button blocks the others until the
						// click is released.
						_gamedata.big_press_over = function;
						_gamedata.save();
					}
				}
			}
		} else {
			_gamedata.big_press_over = -1;
		}
	}
}
