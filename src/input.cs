/*
 * Reads mouse input on desktop and touch input on iOS and Android once per frame in Update. It
 * turns that input into pinch state held in public fields for other components to read. On
 * desktop, holding the left button and then pressing the right starts a pinch measured from the
 * cursor position at that moment. On touch, two or more fingers start one. get_click and
 * get_click_pos give a click check and a position that work the same way on either kind of
 * platform.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class input : MonoBehaviour {
    
    private Vector2 last_touch;

    /// <summary>
    /// pinch_start is set once when the left button goes down, and pinch_end follows the cursor
    /// while a button is held.
    /// </summary>
    public Vector2 pinch_start, pinch_end;

    /// <summary>
    /// Cursor position where the desktop pinch began; while only the left button is held it tracks
    /// the cursor.
    /// </summary>
    public Vector2 pinch_first;

    /// <summary>
    /// Positions of the first two touches when a touch pinch starts, kept unchanged until it ends.
    /// </summary>
    public Vector2 pinch_a, pinch_b;

    /// <summary>
    /// Current positions of those same two touches, refreshed every frame of the pinch.
    /// </summary>
    public Vector2 pinch_A, pinch_B;

    /// <summary>
    /// Whether each button was already held in an earlier frame, used to catch the frame a press
    /// begins.
    /// </summary>
    bool l_pressed = false; 
    bool r_pressed = false; 

    public bool pinching;

    // Use this for initialization
    void Start () {

    }

    // Update is called once per frame
    void Update() {

        if(Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.Android)
        {

            // Releasing both buttons resets the pinch and both press flags.
            if (!Input.GetMouseButton(1) && !Input.GetMouseButton(0)) {
                pinching = false;
                r_pressed = false;
                l_pressed = false; 
            }

            if (Input.GetMouseButton(1)) { 
                // A pinch starts only when the right button goes down while the left is held;
                // pinch_first and pinch_end start equal, so the pinch distance is zero on its
                // first frame.
                if (!r_pressed && l_pressed)
                {
                    pinch_first.x = pinch_end.x = Input.mousePosition.x;
                    pinch_first.y = pinch_end.y = Input.mousePosition.y;

                    pinching = true;
                    r_pressed = true;
                }

                pinch_end.x = Input.mousePosition.x;
                pinch_end.y = Input.mousePosition.y;
            }
            else{
                // Without the right button no pinch runs, and holding left keeps pinch_first on
                // the cursor so a later right press starts there.
                pinching = false;
                r_pressed = false;
                if (Input.GetMouseButton(0))
                {
                    if (!l_pressed)
                    {
                        pinch_start.x = Input.mousePosition.x;
                        pinch_start.y = Input.mousePosition.y;
                        l_pressed = true;
                    }

                    pinch_first.x = pinch_end.x = Input.mousePosition.x;
                    pinch_first.y = pinch_end.y = Input.mousePosition.y;
                } 
                else
                {
                    l_pressed = false;
                }
            }
             
        }
        else{
            // Only the first two touches are read. Dropping below two ends the pinch, so the next
            // one captures fresh start positions.
            if (Input.touchCount >= 2) {
                if (!pinching) {
                    pinch_a.x = Input.touches[0].position.x;
                    pinch_a.y = Input.touches[0].position.y;

                    pinch_b.x = Input.touches[1].position.x;
                    pinch_b.y = Input.touches[1].position.y;

                    pinch_A.x = Input.touches[0].position.x;
                    pinch_A.y = Input.touches[0].position.y;

                    pinch_B.x = Input.touches[1].position.x;
                    pinch_B.y = Input.touches[1].position.y;

                    pinching = true;
                } 
                else {
                    pinch_A.x = Input.touches[0].position.x;
                    pinch_A.y = Input.touches[0].position.y;

                    pinch_B.x = Input.touches[1].position.x;
                    pinch_B.y = Input.touches[1].position.y;
                }
            } 
            else {
                pinching = false;
            }
        }
    }

    /// <summary>
    /// On touch platforms btn is ignored and any touch counts as a click.
    /// </summary>
    public bool get_click(int btn) {
        if(Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.Android)
        {
            return Input.GetMouseButton(btn);
        }
        else
        {
            return Input.touchCount > 0;
        }
    }

    public Vector2 get_click_pos() {
        if(Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.Android)
        {
            last_touch.x = Input.mousePosition.x;
            last_touch.y = Input.mousePosition.y;
        }
        else
        {
            // With no touch, the last recorded position is returned, which is the zero vector
            // before any input.
            if (Input.touchCount > 0) {
                last_touch.x = Input.touches[0].position.x;
                last_touch.y = Input.touches[0].position.y;
            } 
        }
        return last_touch;
    }
}
