/*
 * Runs once at start: it resizes the object relative to the visible screen width and then snaps it
 * to the screen corner on the side its world position already lies.
 */
using UnityEngine;

public class align_to_borders : MonoBehaviour {
    public Vector2 offset;
	// Use this for initialization
	void Start () {
		Vector3 border_point = Camera.main.ScreenToWorldPoint(new Vector3(0,0,0));
        Vector3 pos = transform.localPosition;
        Vector3 scale = transform.localScale;
        // border_point is the bottom-left screen corner in world space. With border x at -6 and
        // localScale.x at 1, rate is 2, so the width becomes 2. Height and offset use the same
        // rate.
        float rate = Mathf.Abs( border_point.x/3/transform.localScale.x);
        scale.x *= rate;
        scale.y *= rate;
        transform.localScale = scale;
        if( transform.position.x > 0 ) {
            pos.x = Mathf.Abs( border_point.x)-transform.localScale.x/2-offset.x*rate;
        } else {
            pos.x = -Mathf.Abs( border_point.x)+transform.localScale.x/2+offset.x*rate;
        }
        if( transform.position.y > 0 ) {
            pos.y = Mathf.Abs( border_point.y)-transform.localScale.y/2-offset.y*rate;
        } else {
            pos.y = -Mathf.Abs( border_point.y)+transform.localScale.y/2+offset.y*rate;
        }
        transform.localPosition = pos;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
