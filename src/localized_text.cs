using UnityEngine;

public class localized_text : MonoBehaviour {
	
	private game_data _gamedata;
	
	// Use this for initialization
	void Start () {
		_gamedata = game_data.Instance ();
		
		UnityEngine.UI.Text _t = this.gameObject.GetComponent<UnityEngine.UI.Text>();
		
		if (_t != null){
			// The text set in the editor is the lookup key; it is replaced once, at Start.
			_t.text = _gamedata.get_string(_t.text);
		}
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
