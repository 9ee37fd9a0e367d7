/*
 * A Canvas button that fires on release. The press must start inside its RectTransform and the
 * release must also land inside. call_function then sends "button_click", or "button_click_wrong"
 * when wrong is set, to receiver with an int[4] payload of function_id and data. After firing,
 * selected blocks all handling until reset() runs, either at once through autoreset or from
 * elsewhere. btn_feedback adds a short shrink pulse, and signal_button_over sends "button_over" on
 * each frame get_click_pos lies inside.
 */
using UnityEngine;

public class canvas_button : MonoBehaviour {

	// public
    public Canvas canvas;
    public bool locked;
    public bool btn_feedback = true;
    
    public float inactivity_time = 0.25f;
    
    public bool signal_button_over;
    public bool working;
    public bool autoreset = true;
    public bool wrong;
    public bool self_destroy;
    public bool inside_only;

    public int function_id;
    public int data;
    public int priority;

    public Camera camera;
    public Transform receiver;
    public Transform[] receivers;

	// private
    private bool selected;
    private bool pressed;
    private input input_class;
    private float inactive_time;
    private float frame_internal;
    private RectTransform rectTransform;
    private bool start_inside;
    private Vector3  scale;
    private float feedback;
    private bool clicked;
    
    
    void Start()
    {
        // Starting with pressed true means a press already in progress when the button appears
        // never records start_inside, so its release cannot fire the button.
        pressed = true;
        input_class = GetComponent<input>();
        reset();
        scale = transform.localScale;
    }

    public void reset() 
    {    
        feedback = 0.0f;
        clicked = false;
        selected = false;
        pressed = true;
        inactive_time = 0.025f;
        rectTransform = GetComponent<RectTransform>();
    }

	void Update ()
	{
        if(btn_feedback)
        {
            // Pulse: feedback falls from 1 to 0 at 8 per second, about 0.125 s. The factor is 1 at
            // both ends and about 0.8 at feedback 0.5, applied to the scale captured in Start.
            float factor = 1.0f - Mathf.Sin(feedback * 3.14f) * 0.2f;
            transform.localScale = new Vector3(scale.x * factor, scale.y * factor, scale.z);
        
            if(feedback > 0.0f)
            {
                feedback -= Time.deltaTime * 8.0f;
                if(feedback <= 0.0f)
                    feedback = 0.0f;
            }
        }

        // The pulse above keeps animating even when the button is not working, locked or already
        // selected.
        if(working == false)
            return;

        if(locked == true)
            return;   
 
        if(selected == true)
            return;   

         // se ci passa sopra manda il messaggio    
         if(signal_button_over == true)
         {
             bool over = false;
             Vector2 pos2 = input_class.get_click_pos();
             RectTransform RectT = GetComponent<RectTransform>();
             if(RectTransformUtility.RectangleContainsScreenPoint(RectT, pos2, camera))
                over = true;
             if(over == true)
             {
                 if(receivers != null)
                 {
                     for(int i = 0; i < receivers.Length; ++i)
                        receivers[i].gameObject.SendMessage("button_over");
                 }
                 if(receiver != null)
                    receiver.gameObject.SendMessage("button_over");           
             }        
         }

        if (input_class.get_click (0)) 
        {
 
 			// start_inside is captured only on the frame the press begins, not while it is held.
 			if (pressed == false)
 			{
 				start_inside = false;
                Vector2 pos2 = input_class.get_click_pos();
                RectTransform RectT = GetComponent<RectTransform>();
                if(RectTransformUtility.RectangleContainsScreenPoint(RectT, pos2, camera))
                	start_inside = true;
            }

            pressed = true;
        }
        else 
        {   
           
			inactive_time -= Time.deltaTime;
			
            // On the release frame it fires only if both the press start and the release position
            // were inside.
            if (pressed == true)
			{
				Vector2 pos2 = input_class.get_click_pos();
				RectTransform RectT = GetComponent<RectTransform>();
				if(RectTransformUtility.RectangleContainsScreenPoint(RectT, pos2, camera) && start_inside)
						call_function();
            }
            pressed = false;
        }
    }

    void call_function()
    {
        selected = true;
        // Slots 2 and 3 stay 0.
        int [] payload = new int[4];
        payload[0] = function_id;
        payload[1] = data; 

        if(receiver != null)
        {
            if(wrong == true)     
                receiver.gameObject.SendMessage("button_click_wrong", payload);
            else
                receiver.gameObject.SendMessage("button_click", payload);
        }
        // Without autoreset, selected stays true and the button stays inert until reset() is
        // called.
        if(autoreset == true)
            reset();
        if(self_destroy == true)
            Object.Destroy(gameObject);
        
        inactive_time = inactivity_time;
        clicked = true;
        feedback = 1.0f;
    }

    /// <summary>
    /// Fires on the current pointer position alone, without the press-start check used in Update.
    /// </summary>
    void check_button()
    {
        Vector2 pos2 = input_class.get_click_pos();
        RectTransform RectT = GetComponent<RectTransform>();
        if(RectTransformUtility.RectangleContainsScreenPoint(RectT, pos2, camera))
            call_function();
    }
}
