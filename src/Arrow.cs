/*
 * Points toward a target that is outside the main camera's view: each frame the arrow is placed at
 * the nearest screen-edge point and turned to face the target, and it destroys itself once the
 * target is on screen or its renderer is missing.
 */
using UnityEngine;

public class Arrow : MonoBehaviour {

    public SpriteRenderer arrowSprite;
    public Transform target;
    private SpriteRenderer targetRenderer;

	// Use this for initialization
	void Start () {
        targetRenderer = target.GetComponentInChildren<SpriteRenderer>();
        SetPositionByTarget();
        arrowSprite.enabled = true;
	}
	
	// Update is called once per frame
	void Update () {
        // CheckEnemyPosition is true only while the target is off screen, so the arrow exists just
        // for that time.
        if (CheckEnemyPosition())
        {
            SetPositionByTarget();
        }
        else
        {
            Destroy(this.gameObject);
        }
	}

    public bool CheckEnemyPosition()
    {
        if (targetRenderer != null)
        {
            Vector3 position = Camera.main.WorldToViewportPoint(targetRenderer.bounds.center);

            if (position.x > 1 || position.x < 0 || position.y > 1 || position.y < 0)
            {
                return true;
            }
            else
            {
                return false;
            }

        }
        else
        {
            return false;
        }
    }

    void SetPositionByTarget()
    {

        Vector3 position = Camera.main.WorldToViewportPoint(targetRenderer.bounds.center);
        // Clamping keeps the depth: a viewport point (1.3, 0.5) becomes (1, 0.5), on the right
        // edge.
        Vector3 newPosition = Camera.main.ViewportToWorldPoint(new Vector3(Mathf.Clamp(position.x, 0, 1), Mathf.Clamp(position.y, 0, 1), position.z));

        transform.position = newPosition;

        LookAt2D(target);
    }

    public void LookAt2D(Transform target)
    {
        Vector3 dir = target.position - transform.position;
        float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
    }




}
