/*
 * A menu button that works out its display state each frame from shared game data, tints its child
 * "text" mesh and shifts its texture to match, and on a click inside its bounds runs the action
 * picked by the integer function code. Every effect beyond the button goes through the object
 * returned by game_data.Instance(): menu pages, current level and schema, the options panel and
 * saving. After acting it sets menu_pressed and i_pressed there, and clicks are ignored while
 * menu_pressed is set or enter_time is positive. Start must run before Update, since it caches
 * that object and the input component on the same GameObject.
 */
using UnityEngine;

public class btn_menu : MonoBehaviour {

   /// <summary>
   /// When set, Start rescales the button from the camera's view width and moves it against the
   /// left or right side.
   /// </summary>
   public bool side_align; 
   /// <summary>
   /// Action code handled in Update; 0 makes the button unclickable, and codes with no case only
   /// change the pressed flags.
   /// </summary>
   public int function;
   /// <summary>
   /// 0 greys the label and blocks clicks, 1 and 2 draw it white; the value also picks the texture
   /// row state+1 from the top.
   /// </summary>
   public int state = 1;

   private game_data _gamedata;
   private input _input;
   private Transform options_menu;
	
	void Start () {
        _gamedata = game_data.Instance();
        _input = gameObject.GetComponent<input>();

        // Screen point (0,0) is the bottom-left corner, so bounds.x is the world x of the left
        // edge; its absolute value is used below as a half-width.
        Vector3 bounds = Camera.main.ScreenToWorldPoint ( new Vector3(0,0,0) );

        if ( side_align ) {
	      Vector3 lpos = transform.localPosition;
          Vector3 lscale = transform.localScale;
	      // Both axes use the same factor, so the aspect ratio holds and the width ends up
	      // |bounds.x|/2 whatever it was: bounds.x -5 and width 1 give factor 2.5 and width 2.5.
	      float scale = Mathf.Abs( bounds.x / transform.localScale.x / 2 );
	      lscale.x *= scale;
	      lscale.y *= scale;
	      transform.localScale = lscale;
	      // The side is chosen by the sign of the current world x. With bounds.x -5 and width 2.5,
	      // lpos.x = 5/2.2 + 1.25 ≈ 3.52, so the inner edge sits near 2.27.
	      if (transform.position.x > 0) {
		    lpos.x = Mathf.Abs( bounds.x / 2.2f) + transform.localScale.x / 2;
	      }
	      else {
		    lpos.x = - Mathf.Abs( bounds.x / 2.2f) - transform.localScale.x / 2;
	      }
          transform.localPosition = lpos;
	    }

    }
	
	void Update () {

	   // Schema buttons 302-313 are enabled only if bit current_level of schema_purchased is set;
	   // at level 2 the mask is 4. 301 is not listed and keeps its inspector state.
	   switch (function) {
	   
       case 302:
       case 303:
       case 304:
       case 305:
       case 306:
       case 307:
       case 308:
       case 309:
       case 310:
       case 311:
       case 312:
       case 313:

         if ((_gamedata.schema_purchased & (1 << _gamedata.current_level)) != 0x0000) {
            state = 1;
         }
         else {
            state = 0;
         }
         break;

       // The purchase button works the other way round: it is shown active only while the current
       // level is not bought.
       case 399:

         if ((_gamedata.schema_purchased & (1 << _gamedata.current_level)) != 0x0000) {
            state = 0;
         }
         else {
            state = 1;
         }
         break;

       default:
         break;

	   }
		   
	   // Any state other than 0, 1 or 2 leaves the label colour unchanged.
	   switch (state) {
	   case 0:
	      transform.FindChild("text").gameObject.GetComponent<TextMesh>().color = new Color ( 0.5f, 0.5f, 0.5f, 1.0f );
	      break;
	   case 1:
	      transform.FindChild("text").gameObject.GetComponent<TextMesh>().color = new Color ( 1.0f, 1.0f, 1.0f, 1.0f );
	      break;
	   case 2:
	      transform.FindChild("text").gameObject.GetComponent<TextMesh>().color = new Color ( 1.0f, 1.0f, 1.0f, 1.0f );
	      break;
	   default:
	      break;
	   }
	   // The texture holds one row per state, counted from the top: with mainTextureScale.y 1/3
	   // and state 1 the offset is 1 - 2/3 ≈ 0.33, the second row.
	   GetComponent<Renderer>().material.mainTextureOffset = new Vector2(0, 1.0f -  GetComponent<Renderer>().material.mainTextureScale.y * ( state + 1 ));

	   if ( _input.get_click(0) && function!=0 && state!=0 ) {
         Vector2 pos = _input.get_click_pos();

         // The click is taken to world space relative to the button centre. The hit area is a
         // rectangle of localScale width and height around transform.position.
         Vector3 offset = Camera.main.ScreenToWorldPoint ( new Vector3(pos.x,pos.y,0) );
         offset.x -= transform.position.x;
         offset.y -= transform.position.y;

         if (!_gamedata.menu_pressed && _gamedata.enter_time<=0.0f) {

            if ( Mathf.Abs(offset.x) < transform.localScale.x/2 && Mathf.Abs(offset.y) < transform.localScale.y/2 ) {

               switch (function) {
   
               // Solve and restart both close the options panel and clear options_on, so the two
               // stay in step.
               case 23:
                  _gamedata.solve(); 
                  _gamedata.options_on=false;
                  _gamedata.btn_container.FindChild("options_menu").gameObject.SetActive(false);
                  break;
     
               case 24:
                  _gamedata.restart();                  
                  _gamedata.options_on=false;
                  _gamedata.btn_container.FindChild("options_menu").gameObject.SetActive(false);
                  break;

               // The result depends on confirm_intent, set by the button that opened the confirm
               // page. 0 (set by 101) goes to page 1. 2 switches to new_schema, stops play and
               // saves. 1 only clears best_time.
               case 501:
                  _gamedata.best_time=false;
                  switch (_gamedata.confirm_intent) {
                  case 0:
                     _gamedata.set_menu_page(1);
                     break;
                  case 1:
                     break;
                  case 2:
                     _gamedata.current_schema=_gamedata.new_schema;
                     _gamedata.playing = false;  
                     _gamedata.set_menu_page(0);
		             _gamedata.save();
		             break;
                  default:
                     break;
                  }
                  break;
               case 502:
                  _gamedata.set_menu_page(0);
                  break;
       

               case 602:
                  _gamedata.set_menu_page(0);
                  break;
               case 601:
                  Application.Quit();
                  break;
       

               // With no time on current_timer it goes straight to page 1. Otherwise it asks for
               // confirmation on page 4, and 501 then continues to page 1.
               case 101:
                  if (_gamedata.current_timer <= 0.0f) {
                     _gamedata.set_menu_page(1);
                  }
                  else {
                     _gamedata.confirm_intent=0;
                     _gamedata.set_menu_page(4);
                  }
                  break;

               // Resumes the game view: the menu and options are hidden, the in-game btn_menu is
               // shown, and the page is set to -1.
               case 102:
		             _gamedata.game_cube_on();
                  _gamedata.menu.gameObject.SetActive(false);
                  _gamedata.btn_container.FindChild("options_menu").gameObject.SetActive(false);
                  _gamedata.btn_container.FindChild("btn_menu").gameObject.SetActive(true);
                  _gamedata.set_menu_page(-1);
                  break;
               case 103:
                  _gamedata.set_menu_page(1);
                  break;

               // Opens instructions from their first page with zoom 1 and the cube at the origin.
               case 104:
                  _gamedata.instructions_page = 0;
                  _gamedata.istruzioni_page(_gamedata.instructions_page);
                  _gamedata.zoom=1.0f;
                  _gamedata.cube_pos = new Vector3(0.0f,0.0f,0.0f);
      		      _gamedata.instructions=true;
			         _gamedata.set_menu_page(3);
                  break;
       

               // Choosing a different level during a game resets the schema to 0 and stops play
               // without saving. Otherwise only the level changes and the data is saved. 202 and
               // 203 repeat this for levels 1 and 2.
               case 201:
                  if (_gamedata.current_level!=0 && _gamedata.playing) {
                     _gamedata.current_level=0;
                     _gamedata.current_schema=0;
                     _gamedata.playing = false;                  
                     _gamedata.set_menu_page(2);
                  }
                  else {
                     _gamedata.current_level=0;
		               _gamedata.set_menu_page(2);
		               _gamedata.save();
                  }
                  break;

               case 202:
                  if (_gamedata.current_level!=1 && _gamedata.playing) {
                     _gamedata.current_level=1;
                     _gamedata.current_schema=0;
                     _gamedata.playing = false;                  
                     _gamedata.set_menu_page(2);
                  }
                  else {
                     _gamedata.current_level=1;
		               _gamedata.set_menu_page(2);
		               _gamedata.save();
                  }
                  break;

               case 203:
                  if (_gamedata.current_level!=2 && _gamedata.playing) {
                     _gamedata.current_level=2;
                     _gamedata.current_schema=0;
                     _gamedata.playing = false;                  
                     _gamedata.set_menu_page(2);
                  }
                  else {
                     _gamedata.current_level=2;
		               _gamedata.set_menu_page(2);
		               _gamedata.save();
                  }
                  break;
       

               case 301:
               case 302:
               case 303:
               case 304:
               case 305:
               case 306:
               case 307:
               case 308:
               case 309:
               case 310:
               case 311:
               case 312:
               case 313:

		          // Function codes map to zero-based schemas (305 gives schema 4). current_schema
		          // is set before restart() is called, then the same view switch as 102 runs and
		          // the data is saved.
		          _gamedata.current_schema=function-301;
		          _gamedata.restart();                  
		          _gamedata.playing = true;
                  _gamedata.game_cube_on();

                  _gamedata.menu.gameObject.SetActive(false);
                  _gamedata.btn_container.FindChild("options_menu").gameObject.SetActive(false);
                  _gamedata.btn_container.FindChild("btn_menu").gameObject.SetActive(true);
                  _gamedata.set_menu_page(-1);
  		          _gamedata.save();

                  break;

               case 399:
                  // The purchase itself is handled by whatever component on the menu hierarchy
                  // receives compra_schemi.
                  _gamedata.menu.BroadcastMessage("compra_schemi");
                  break;

               // Quit to menu: 12 restarts and stops the game before saving, while 11 saves and
               // returns with playing left as it was.
               case 12:
                  _gamedata.restart();
                  _gamedata.playing = false;
                  _gamedata.save();
      		      _gamedata.instructions=false;
                  _gamedata.game_cube_off();
                  _gamedata.menu.gameObject.SetActive(true);
                  _gamedata.btn_container.FindChild("btn_menu").gameObject.SetActive(false);
                  _gamedata.set_menu_page(0);
                  break;
               case 11:
                  _gamedata.save();
      		      _gamedata.instructions=false;
                  _gamedata.game_cube_off();
                  _gamedata.menu.gameObject.SetActive(true);
                  _gamedata.btn_container.FindChild("btn_menu").gameObject.SetActive(false);
                  _gamedata.set_menu_page(0);
                  break;


               // Toggles the options panel found under this button's own parent, not under
               // btn_container, and keeps options_on in step with it.
               case 10:
                  if (_gamedata.options_on==false) {
                     _gamedata.options_on=true;
                     transform.parent.FindChild("options_menu").gameObject.SetActive(true);
                  }
                  else {
                     _gamedata.options_on=false;
                     transform.parent.FindChild("options_menu").gameObject.SetActive(false);
                  }
                  break;

               default:
                  break;

               }

               // Set for any click inside an enabled button, whether or not its function had a
               // case.
               _gamedata.menu_pressed = true;
               _gamedata.i_pressed = true;
            }
         }
	   }  
	}
}
