/*
 * Shows or hides a loading caption and image through a static instance that survives scene loads.
 * The pair is placed once, near the screen's right edge.
 */
using UnityEngine;

public class LoadingDatabase : MonoBehaviour {

	private static LoadingDatabase _main;

	private GUIStyle textGUIStyle;

	public GUIText guiCaption;
	public GUITexture guiDatabase;

	public static LoadingDatabase INSTANCE
	{
		get{
			return _main;
		}
	}

	void Awake () {
		if (_main == null)
		{
			_main = this;
		}
		DontDestroyOnLoad(this);
	}

	void Start () {
		SetGuiPosition();
	}

	private void SetGuiPosition() {
		// With a 1024x768 screen and a 64x64 texture, the image sits at pixel (960, 640) and the
		// caption one texture height lower at (960, 576). Both are then converted to viewport
		// coordinates.
		Vector2 guiPosition = new Vector2(
			Screen.width - guiDatabase.texture.width,
			Screen.height - (guiDatabase.texture.height*2)
		);

		guiDatabase.transform.position = Camera.main.ScreenToViewportPoint(guiPosition);

		guiCaption.transform.position = Camera.main.ScreenToViewportPoint(
			new Vector2(
				guiPosition.x,
				guiPosition.y - guiDatabase.texture.height
			)
		);
	}

	public void SetLoading(bool enable) {
		guiCaption.enabled = enable;
		guiDatabase.enabled = enable;
	}
}
