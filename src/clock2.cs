using UnityEngine;

/// <summary>
/// The game's clock: counts current_timer while playing and shows it as h:mm:ss.
/// </summary>
public class clock2 : MonoBehaviour {

	public float scheme_time;

	private game_data _gamedata;
	private TextMesh _text;

	void Start () {
		_gamedata = game_data.Instance();
		_text = transform.FindChild("text").gameObject.GetComponent<TextMesh>();
	}

	void Update () {
		if (_gamedata.playing) {
			_gamedata.current_timer += Time.deltaTime;
		}
		int hh = (int)(_gamedata.current_timer / 3600);
		int mm = (int)(_gamedata.current_timer / 60) % 60;
		int ss = (int)(_gamedata.current_timer % 60);
		_text.text = string.Format("{0:D1}:{1:D2}:{2:D2}", hh, mm, ss);
	}
}
