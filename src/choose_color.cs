using UnityEngine;

public class choose_color : MonoBehaviour
{
    private game_data _gamedata;
    // Use this for initialization
    void Start()
    {
        _gamedata = game_data.Instance();
    }

    // Update is called once per frame
    void Update()
    {

        // Sketch mode shows black text, otherwise white; rechecked every frame to follow mode
        // changes.
        if( _gamedata.sketch_mode ) {
            gameObject.GetComponent<TextMesh>().color = new Color( 0,0,0,0xFF);
        } else {
            gameObject.GetComponent<TextMesh>().color = new Color( 0xFF,0xFF,0xFF,0xFF);
        }
    }
}
