/*
 * Drifts one cloud rightward at a random speed and height, and asks its CloudManager to destroy it
 * once it passes rightBound, so the manager's count stays correct.
 */
using UnityEngine;

public class Cloud : MonoBehaviour {

    public float rightBound;
    public float leftBound;
    public Vector2 speedBound;
    public Vector2 yBound;
    public CloudManager manager;
    private float speed;

    public bool initialCloud;
	
	// Use this for initialization
	void Start () {
        speed = Random.Range(speedBound.x, speedBound.y);
        float y = Random.Range(yBound.x, yBound.y);
        float x;
        if (initialCloud)
        {
            // Clouds present at start fill the middle half: with bounds -20 and 20, x falls in
            // [-10, 10]. Later clouds enter at leftBound.
            x = Random.Range(leftBound / 2, rightBound / 2);
        }
        else
        {
            x = leftBound;
        }

        transform.position = new Vector3(x, y, transform.position.z);
	}

    public void setInitialPosition()
    {
        
    }
	
	// Update is called once per frame
	void Update () {
        float distance = speed * Time.deltaTime;
        transform.Translate(Vector3.right * distance);

        if (transform.position.x >= rightBound)
        {
            manager.DestroyClouds(this);
        }
	}
}
