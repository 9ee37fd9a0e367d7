using UnityEngine;

public class ratio_resize : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
		
		Vector3 limiti = Camera.main.ScreenToWorldPoint (new Vector3 (0.0f, 0.0f, 0.0f));
		
		// Makes the x scale 2.5 × the visible half-width while keeping the aspect ratio:
		// half-width 4 and scale (2,1) become (10,5).
		float perc = Mathf.Abs(limiti.x/this.transform.localScale.x * 2.5f);
		
		Vector3 v = this.transform.localScale;
		
		v.x *= perc;
		v.y *= perc;
		
		this.transform.localScale = v;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
}
