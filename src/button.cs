/*
 * A number key for the puzzle board. Each frame it picks a sprite from the selected cell in shared
 * game data, and on a click inside its bounds it writes its value into that cell. function is
 * zero-based, so the value written and compared is function+1. In normal mode it sets the cell
 * number, clears bit 0x08, flags bit 0x04 when the number differs from the stored solution, then
 * calls check_solved. In focus mode it writes into one of four note slots instead. press_over
 * holds the key being pressed: once it is set, other keys skip clicks until it is released and
 * reset to -1.
 */
using UnityEngine;

public class button : MonoBehaviour {
	
    public int function;
    /// <summary>
    /// Texture row index: 3 idle, 2 matches the selected cell, 1 pressed. It is recomputed every
    /// Update.
    /// </summary>
    public int state = 3;

    private game_data _gamedata;
    private input _input;
    
	void Start () {
        _gamedata = game_data.Instance();
        _input = gameObject.GetComponent<input>();
	}
	
	void Update () {
	   state = 3;
	   if (_gamedata.selected_cell != -1) {
	       if (_gamedata.focus_mode) {
	           if (_gamedata.selected_sub_cell != -1) {
	               // In focus mode the key is highlighted only if the selected note slot holds its
	               // value and the cell has bit 0x08 set.
	               if (_gamedata.current_cells[_gamedata.selected_cell].notes[_gamedata.selected_sub_cell]==(function+1)) {
		               if ((_gamedata.current_cells[_gamedata.selected_cell].bits & 8) != 0) {
		                  state=2;
		               }
		           }
		       }
	       }
	       else {
	           if ((_gamedata.current_cells[_gamedata.selected_cell].number-1)==function) {
		          state=2;
		       }
		   }			
	   }

	   // The pressed look wins over the match highlight.
	   if (_gamedata.press_over==function) {
	      state=1;
	   }
	   // Column comes from function, row from state: scale (0.1, 0.25), function 4 and state 2
	   // give offset (0.4, 0.25).
	   GetComponent<Renderer>().material.mainTextureOffset = new Vector2(function*GetComponent<Renderer>().material.mainTextureScale.x, 1.0f -  GetComponent<Renderer>().material.mainTextureScale.y * ( state + 1 ));


	   if ( _input.get_click(0) ) {
         Vector2 pos = _input.get_click_pos();

         Vector3 offset = Camera.main.ScreenToWorldPoint ( new Vector3(pos.x,pos.y,0) );
         offset.x -= transform.position.x;
         offset.y -= transform.position.y;

         // A click is ignored while any key or big key is held, the options panel is open, or
         // enter_time is still positive.
         if ( _gamedata.press_over==-1 && _gamedata.big_press_over==-1 && _gamedata.options_on == false && _gamedata.enter_time <= 0.0f) {

            if ( Mathf.Abs(offset.x) < transform.localScale.x/2f && Mathf.Abs(offset.y) < transform.localScale.y/2f ) {

               if ( _gamedata.selected_cell != -1 ) {
                  if ( _gamedata.focus_mode ) {
                     if (_gamedata.selected_sub_cell!=-1) {
                        // Removing the value from every slot first keeps it in at most one note
                        // slot. The number is then cleared and bit 0x08 marks the cell as holding
                        // notes.
                        for( int i=0; i<4; i++) {
                           if (_gamedata.current_cells[_gamedata.selected_cell].notes[i]==function+1) {
                              _gamedata.current_cells[_gamedata.selected_cell].notes[i]=0;
                           }
                        }
                        _gamedata.current_cells[_gamedata.selected_cell].number=0;
			            _gamedata.current_cells[_gamedata.selected_cell].bits=
			               _gamedata.current_cells[_gamedata.selected_cell].bits | 0x08;			         
                        _gamedata.current_cells[_gamedata.selected_cell].notes[_gamedata.selected_sub_cell]=(byte)(function+1);

                        // Looks for the same value noted elsewhere: in focus_cell's notes when
                        // another cell is selected, or else in the eight allowed_neighbours (low
                        // byte is the cell index), skipping the selected cell. Any match turns
                        // focus mode off.
                        bool there_is_a_number = false;
                        if (_gamedata.selected_cell!=_gamedata.focus_cell) {
                           for( int j=0; j<4; j++) {
		                      if (_gamedata.current_cells[_gamedata.focus_cell].notes[j]==function+1) {
		                         there_is_a_number = true;
		                         break;
		                      }
                           }
                        }
                        else {
                           for (int m=0; m<8; m++) {
                              if ((_gamedata.allowed_neighbours[m]&255)!=_gamedata.selected_cell) {
                                 for (int k=0; k<4; k++) {
		                            if (_gamedata.current_cells[(_gamedata.allowed_neighbours[m]&255)].notes[k]==function+1) {
		                               there_is_a_number = true;
		                               break;
		                            }
		                         }
		                      }
		                      if (there_is_a_number) {
		                         break;
		                      }
		                   }
		                }
		                if (there_is_a_number) {
		                   _gamedata._game.gameObject.GetComponent<game>().focus_off();
		                }
		            }
                  }
                  else {
                     _gamedata.current_cells[_gamedata.selected_cell].number=(byte)(function+1);
			         _gamedata.current_cells[_gamedata.selected_cell].bits=
			         _gamedata.current_cells[_gamedata.selected_cell].bits & ~0x08;	  

                     // Solutions are stored 16 schemas per level, so level 1, schema 3 reads entry
                     // 19.
                     int solution = _gamedata.schemi[_gamedata.current_level*16+_gamedata.current_schema].numeri[_gamedata.selected_cell];


                     if ( _gamedata.current_cells[_gamedata.selected_cell].number!=solution )
				      _gamedata.current_cells[_gamedata.selected_cell].bits=
				         _gamedata.current_cells[_gamedata.selected_cell].bits | 0x04;
			         else 
				      _gamedata.current_cells[_gamedata.selected_cell].bits=
				         _gamedata.current_cells[_gamedata.selected_cell].bits & ~0x04;

			         _gamedata.check_solved();
			      }
               }

               // Claims the press and saves even when no cell is selected.
               _gamedata.press_over = function;
               _gamedata.save();
            }
         } 
   	   }
	   else {
	      _gamedata.press_over = -1;
	   }
	}
}
