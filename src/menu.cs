/*
 * Builds and drives the main menu. Start takes the shared game_data and the input component,
 * broadcasts init_store to this object and its children, stretches three background quads to the
 * camera view and fills every TextMesh label from game_data.get_string. Update clears
 * menu_pressed, switches menu pages on Escape and fades the black overlay using
 * game_data.enter_time. Purchase state lives in game_data.schema_purchased as bits (1 easy, 2
 * medium, 4 hard). compra_schemi and _purchase pause time and set purchase_wait, and purchased or
 * purchase_failed resume it.
 */
using UnityEngine;

public class menu : MonoBehaviour {
	
	/// <summary>
	/// These SKUs go out with is_purchased from store_loaded. The switch statements below compare
	/// against the same strings written as literals, so renaming a SKU means changing both places.
	/// </summary>
	private const string sku_facile = "schemi_facile";
	private const string sku_medio = "schemi_medio";
	private const string sku_difficile = "schemi_difficile";
	
	/// <summary>
	/// Full-screen overlay whose alpha Update sets from game_data.enter_time.
	/// </summary>
	private Transform black;
	
	private game_data _gamedata;
	
	private Vector3 scale;
	
	private Transform sfondo;
	private Transform wsfondo;
	
	/// <summary>
	/// True from _purchase until purchased or purchase_failed runs; while it is set, compra_schemi
	/// starts nothing.
	/// </summary>
	private bool purchase_wait = false;
	
	private input _input;
	
	private bool quit_pressed = false;
	
	void Start () {
		
		// Start needs objects named black, sfondo and wsfondo, plus children main, difficulty,
		// confirm and quit with the button children used below; if any is missing, the chained
		// call throws NullReferenceException.
		_gamedata = game_data.Instance ();
		_input = this.gameObject.GetComponent<input>();
		
		BroadcastMessage("init_store");
		
		black = GameObject.Find ("black").transform;
		sfondo = GameObject.Find ("sfondo").transform;
		wsfondo = GameObject.Find ("wsfondo").transform;

		// Screen point (0,0) maps to the bottom-left world corner, so with the camera centred at
		// the origin twice its absolute coordinates give the visible width and height. A corner at
		// (-5,-3) gives a scale of (10,6,1), which makes a one-unit quad fill the view.
		Vector3 limiti = Camera.main.ScreenToWorldPoint (new Vector3 (0.0f, 0.0f, 0.0f));
		
		sfondo.transform.localScale = new Vector3((Mathf.Abs(limiti.x) * 2.0f), (Mathf.Abs(limiti.y) * 2.0f), 1.0f);
		wsfondo.transform.localScale = new Vector3((Mathf.Abs(limiti.x) * 2.0f), (Mathf.Abs(limiti.y) * 2.0f), 1.0f);
		black.transform.localScale = new Vector3((Mathf.Abs(limiti.x) * 2.0f), (Mathf.Abs(limiti.y) * 2.0f), 1.0f);
		
		sfondo.gameObject.SetActive(false);
		wsfondo.gameObject.SetActive(true);
		
		Transform menu_main = this.transform.FindChild("main");
		Transform menu_diff = this.transform.FindChild("difficulty");
		Transform menu_conf = this.transform.FindChild("confirm");
		Transform menu_quit = this.transform.FindChild("quit");
		
		// The confirm and quit panels use the same child names, and text_abandon shows str_quit on
		// the quit panel.
		menu_main.FindChild("btn_new").FindChild("text").gameObject.GetComponent<TextMesh>().text = _gamedata.get_string("str_new_game");
		menu_main.FindChild("btn_resume").FindChild("text").gameObject.GetComponent<TextMesh>().text = _gamedata.get_string("str_resume");
		menu_main.FindChild("btn_howto").FindChild("text").gameObject.GetComponent<TextMesh>().text = _gamedata.get_string("str_howto");
		menu_main.FindChild("btn_credits").FindChild("text").gameObject.GetComponent<TextMesh>().text = _gamedata.get_string("str_credits");
		
		menu_conf.FindChild("btn_yes").FindChild("text").gameObject.GetComponent<TextMesh>().text = _gamedata.get_string("str_yes");
		menu_conf.FindChild("btn_no").FindChild("text").gameObject.GetComponent<TextMesh>().text = _gamedata.get_string("str_no");
		menu_conf.FindChild("text_abandon").gameObject.GetComponent<TextMesh>().text = _gamedata.get_string("str_abandon");
		menu_quit.FindChild("btn_yes").FindChild("text").gameObject.GetComponent<TextMesh>().text = _gamedata.get_string("str_yes");
		menu_quit.FindChild("btn_no").FindChild("text").gameObject.GetComponent<TextMesh>().text = _gamedata.get_string("str_no");
		menu_quit.FindChild("text_abandon").gameObject.GetComponent<TextMesh>().text = _gamedata.get_string("str_quit");
		menu_quit.FindChild("text_abandon2").gameObject.GetComponent<TextMesh>().text = _gamedata.get_string("str_willsave");
		menu_diff.FindChild("btn_level").FindChild("text").gameObject.GetComponent<TextMesh>().text = _gamedata.get_string("str_level");
		menu_diff.FindChild("btn_easy").FindChild("text").gameObject.GetComponent<TextMesh>().text = _gamedata.get_string("str_easy");
		menu_diff.FindChild("btn_medium").FindChild("text").gameObject.GetComponent<TextMesh>().text = _gamedata.get_string("str_medium");
		menu_diff.FindChild("btn_hard").FindChild("text").gameObject.GetComponent<TextMesh>().text = _gamedata.get_string("str_hard");
	}
	
	void Update() {
		
		// menu_pressed is cleared on every frame in which _input.get_click(0) is false.
		if (!_input.get_click(0)) {
			_gamedata.menu_pressed = false;
		}
		// Android specific - make quit button go back to main menu
		if (Input.GetKeyDown(KeyCode.Escape)) 
		{
			// Escape on page 0 opens page 5, and from any other page it returns to page 0; both
			// cases clear instructions. quit_pressed is set on the key-down frame and cleared on
			// every other frame.
			if (!quit_pressed) 
			{
				_gamedata.instructions = false;
				if (_gamedata.menu_page == 0) _gamedata.set_menu_page (5);
				else _gamedata.set_menu_page (0);
			}
			quit_pressed = true;
		} else quit_pressed = false;
		// enter_time falls by 4 per second, so 1 reaches 0 in a quarter second, and any overshoot
		// below zero becomes 0 on the next frame. SmoothStep eases the alpha, so 0.25 gives about
		// 0.16. While Time.timeScale is 0, deltaTime is 0 and the fade holds.
		if (_gamedata.enter_time > 0) _gamedata.enter_time -= Time.deltaTime*4;
		else _gamedata.enter_time = 0;
		black.GetComponent<Renderer>().material.color = new Color (0.0f, 0.0f, 0.0f, Mathf.SmoothStep (0.0f, 1.0f, _gamedata.enter_time));
		
	}
	
	/// <summary>
	/// Saves the product list on game_data, logs each SKU with its price, then broadcasts one
	/// is_purchased query for each of the three SKUs.
	/// </summary>
	public void store_loaded(System.Collections.Generic.List<GoogleProductTemplate> plist){
		_gamedata.products_list = plist;
		
		foreach(GoogleProductTemplate p in plist){ // print them just for debug 
			Debug.Log("product " + p.SKU + " price : " + p.price);
		}
		
		
		Debug.Log( "Store Loaded");
		
		BroadcastMessage("is_purchased", sku_facile);
		
		BroadcastMessage("is_purchased", sku_medio);
		
		BroadcastMessage("is_purchased", sku_difficile);
		
	}
	
	/// <summary>
	/// Saves only when the bit is new. For example, schema_purchased 1 plus schemi_medio gives
	/// 1&amp;2 == 0, so the value becomes 3 and is saved; a repeated schemi_facile changes nothing
	/// and skips saving. Unknown SKUs are ignored.
	/// </summary>
	private void purchased_true(string sku){
		bool update = false;
		
		Debug.Log("found item purchased "+ sku);
		
		switch (sku) {
		case "schemi_facile":
			if ((_gamedata.schema_purchased & 1) == 0) update = true;
			_gamedata.schema_purchased = _gamedata.schema_purchased |= 1;
			if (update) {
				_gamedata.save();
				PlayerPrefs.Save();
			}
			break;
			
		case "schemi_medio":
			if ((_gamedata.schema_purchased & 2) == 0) update = true;
			_gamedata.schema_purchased = _gamedata.schema_purchased |= 2;
			if (update) {
				_gamedata.save();
				PlayerPrefs.Save();
			}
			break;
			
		case "schemi_difficile":
			if ((_gamedata.schema_purchased & 4) == 0) update = true;
			_gamedata.schema_purchased = _gamedata.schema_purchased |= 4;
			if (update) {
				_gamedata.save();
				PlayerPrefs.Save();
			}
			break;
		}
	}
	
	/// <summary>
	/// Only restores time scale; schema_purchased stays as it was.
	/// </summary>
	private void purchased_false(string sku){
		Time.timeScale = 1;
	}
	
	/// <summary>
	/// Saves unconditionally and moves to menu page 2, even when the SKU matches no case.
	/// </summary>
	private void purchased(string sku) {
		purchase_wait = false;
		Time.timeScale = 1;
		
		switch (sku) {
		case "schemi_facile":
			_gamedata.schema_purchased = _gamedata.schema_purchased |= 1;
			_gamedata.save();
			break;
		case "schemi_medio":
			_gamedata.schema_purchased = _gamedata.schema_purchased |= 2;
			_gamedata.save();
			break;
		case "schemi_difficile":
			_gamedata.schema_purchased = _gamedata.schema_purchased |= 4;
			_gamedata.save();
			break;
		}
		_gamedata.set_menu_page(2);
		
	}
	
	/// <summary>
	/// Clears the wait and restores time scale so Update's fade runs again.
	/// </summary>
	private void purchase_failed() {
		purchase_wait = false;
		Time.timeScale = 1;
	}
	
	/// <summary>
	/// Maps current_level 0, 1 and 2 to the three SKUs; any other level starts nothing.
	/// </summary>
	private void compra_schemi() {
		if (!purchase_wait)
		switch(_gamedata.current_level) {
		case 0:
			_purchase("schemi_facile", false);
			break;
		case 1:
			_purchase("schemi_medio", false);
			break;
		case 2:
			_purchase("schemi_difficile", false);
			break;
		}
		
	}

	/// <summary>
	/// Pauses scaled time and marks the wait before broadcasting purchase, or purchase_consumable
	/// when cns is true.
	/// </summary>
	private void _purchase(string sku, bool cns){
		
		purchase_wait = true;
		Time.timeScale = 0;
		
		if (!cns) BroadcastMessage ("purchase", sku);
		else BroadcastMessage ("purchase_consumable", sku);
		
	}
	
}
