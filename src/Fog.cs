/*
 * Scrolls a fog layer rightward at a constant speed and wraps it: on reaching startPositionX it
 * jumps to the negative of that value, so with 30 it loops from 30 back to -30.
 */
using UnityEngine;

public class Fog : MonoBehaviour {

    public float startPositionX;
    public float speed;

	// Use this for initialization
	void Start () {      
        
	}
	
	// Update is called once per frame
	void Update () {
        float distance = speed * Time.deltaTime;
        transform.Translate(Vector3.right * distance);

        if (transform.position.x >= startPositionX)
        {
            ResetPosition();
        }
	}

    public void ResetPosition()
    {
        transform.position = new Vector2(-startPositionX, transform.position.y);
    }
}
