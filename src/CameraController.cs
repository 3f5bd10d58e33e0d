/*
 * Moves the camera with mouse motion inside a fixed rectangle, and plays a short upward recoil
 * kick when Shake is called; both are skipped while the game is paused. Shake stores the current
 * position and starts a 0.2 second timer that LateUpdate counts down, after which the camera snaps
 * back to the stored position. The first instance to wake is exposed through a static property.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {

    private static CameraController _instance;
    public static CameraController INSTANCE { get { return _instance; } }
	
    public float xCameraLimit = 12.0f;
    public float yCameraLimit = 3.0f;

    public float cameraMoveSpeed = 2.0f;

    public Camera mainCamera;

    public string mouseHorizontalAxisName = "Mouse X";
    public string mouseVerticalAxisName = "Mouse Y";
    public float sensitivity = 0.1f;
    private Vector3 originPosition;
    private Quaternion originRotation;
    public float shake_decay;
    public float shake_intensity;
    private float gunShakeTime;
    public BlurEffect blurEffect;

    private bool isGunShake;

    void Awake()
    {
        // Only the first instance registers; later ones leave the static reference unchanged.
        if (_instance == null)
        {
            _instance = this;
        }
    }

	// Use this for initialization
	void Start () {
        mainCamera = Camera.main;
	}
	
	// Update is called once per frame
	void LateUpdate () {
        if (!PauseMenu.pauseEnabled)
        {
            FollowMousePosition();

            if (isGunShake)
            {
                if (gunShakeTime > 0)
                {
                    // At 10 units per second over 0.2 seconds the kick rises about 2 units before
                    // clamping, and z is forced to -10 here.
                    transform.position += Vector3.up * (Time.deltaTime * 10.0f);
                    transform.position = new Vector3
                    (
                        Mathf.Clamp(transform.position.x, -xCameraLimit, xCameraLimit),
                        Mathf.Clamp(transform.position.y, -yCameraLimit, yCameraLimit),
                         -10);
                    gunShakeTime -= Time.deltaTime;
                }
                else
                {
                    isGunShake = false;
                    // Snapping back to the stored position discards any mouse movement made during
                    // the kick.
                    transform.position = originPosition;
                }
            }

        }
	}
	
	public void FollowMousePosition()
	{
		float translationY = Input.GetAxis(mouseVerticalAxisName) * sensitivity;
		float translationX = Input.GetAxis(mouseHorizontalAxisName) * sensitivity;
		
		transform.Translate(translationX, translationY, 0);

		// With the default limits, x is held in [-12, 12] and y in [-3, 3]; z is kept as is.
		transform.position = new Vector3(Mathf.Clamp(transform.position.x, -xCameraLimit, xCameraLimit),
				  Mathf.Clamp(transform.position.y, -yCameraLimit, yCameraLimit),
				  transform.position.z);
	}

	private Vector3 GetScreenCenterInWorldPoint()
	{       
		return mainCamera.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 2, 0));
	}

    public void Shake()
    {
        originPosition = transform.position;
        gunShakeTime = 0.2f;
        isGunShake = true;
    }	

    public void enableBlur(bool enabled)
    {
        if (blurEffect != null)
        {
            blurEffect.enabled = enabled;
        }
    }
}
