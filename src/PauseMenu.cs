/*
 * Escape toggles a pause that stops game time and audio and shows an immediate-mode menu with
 * back, restart and main-menu buttons. The pause flag is static, so other code can read it, and
 * OnGUI draws only while it is set. The button textures are fetched for the current language each
 * time pause turns on.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour
{
	public Texture2D menuBack;
	private Texture2D back_btn_n;
	private Texture2D menu_btn_n;
	private Texture2D restart_btn_n;

	private Vector2 centerPosition;

	public static bool pauseEnabled = false;

	void Start() {
		// The centre is taken once, so a later resolution change leaves the menu at the old
		// centre.
		centerPosition = new Vector2((Screen.width/2), (Screen.height/2));
	}

	private void SetButtonLocalize() {
		back_btn_n = Singleton<LanguageController>.INSTANCE.languageManager.GetTexture ("Button.back_n") as Texture2D;
		menu_btn_n = Singleton<LanguageController>.INSTANCE.languageManager.GetTexture ("Button.menu_n") as Texture2D;
		restart_btn_n = Singleton<LanguageController>.INSTANCE.languageManager.GetTexture ("Button.restart_n") as Texture2D;
	}

	void Update() {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			togglePause();
		}
	}

	void OnGUI()
	{
		if (pauseEnabled) {
			GUI.depth = 0;
			GUI.DrawTexture(new Rect(0, 0, menuBack.width, menuBack.height), menuBack);
			GUI.Box(new Rect(centerPosition.x-125, centerPosition.y-100, 250, 200), Singleton<LanguageController>.INSTANCE.languageManager.GetTextValue("Text.pauseMenu"));
			// Buttons are drawn at two thirds of their texture size (width / 1.5) and stacked 50
			// pixels apart, starting 50 pixels above the centre.
			if (GUI.Button(new Rect(centerPosition.x-90, centerPosition.y-50, back_btn_n.width/1.5f, back_btn_n.height/1.5f), back_btn_n)) {
				togglePause();
			}
			if (GUI.Button(new Rect(centerPosition.x-90, centerPosition.y, restart_btn_n.width/1.5f, restart_btn_n.height/1.5f), restart_btn_n)) {
				// Unpausing first restores time scale, audio and cursor state before the level
				// load begins.
				togglePause();
				GUIManager.INSTANCE.enabled = false;
				LoadingManager.LoadLevel(Singleton<GameManager>.INSTANCE.currentLevelName, false);
			}
			if (GUI.Button(new Rect(centerPosition.x-90, centerPosition.y+50, menu_btn_n.width/1.5f, menu_btn_n.height/1.5f), menu_btn_n)) {
				togglePause();
				GUIManager.INSTANCE.enabled = false;
				LoadingManager.LoadLevel("FirstMenu", true);
			}
		}
	}

	private void togglePause() {
		if (pauseEnabled) {
			AudioListener.pause = false;
			Screen.showCursor = false;
			CameraController.INSTANCE.enableBlur(false);
			Time.timeScale = 1f;
			pauseEnabled = false;
		} else {
			SetButtonLocalize();
			AudioListener.pause = true;
			pauseEnabled = true;
			Time.timeScale = 0;
			Screen.showCursor = true;
		}
	}
}
