/*
 * Language picker shown at startup. On later runs it applies the saved language at once and shows
 * the splash; on the first run it lists every available language as a button. Either path then
 * picks the Arabic background for code "ar" or the normal one, activates the splash and disables
 * this component, which stops OnGUI.
 */
using UnityEngine;
using System.Collections.Generic;
using SmartLocalization;

public class SelectLanguagePage : MonoBehaviour {
	
	public Transform splash;
	public SpriteRenderer backgroundSprite;
	public Sprite backgroundArabi;
	public Sprite backgroundNormal;

	private LanguageManager languageManager;
	private List<SmartCultureInfo> availableLanguages;
	private string selectedLanguageCode;
	private int firstTimeGameRun;

	void Start () {
		languageManager = Singleton<LanguageController>.INSTANCE.GetLanguageManager ();
		firstTimeGameRun = PlayerPrefs.GetInt (GameManager.IS_FIRST_TIME_RUN_GAME);
		if (firstTimeGameRun == 1) {
			SelectSavedLanguage();
		} else {
			FirstViewGame();
		}
	}

	private void SelectSavedLanguage() {
		selectedLanguageCode = PlayerPrefs.GetString(LanguageController.LANGUAGE_SELECTED_CODE_PREFS);
		SelectLanguage (languageManager.GetCultureInfo(selectedLanguageCode));
	}

	private void FirstViewGame() {
		// Clears every stored preference before marking the first run. This also happens when the
		// saved language code yields no culture.
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt(GameManager.IS_FIRST_TIME_RUN_GAME, 1);
		availableLanguages = Singleton<LanguageController>.INSTANCE.GetAvailableLanguage ();
	}

	private void SelectLanguage(SmartCultureInfo language) {
		if(language != null) {
			// The stored code string is passed here, not the culture object looked up above.
			languageManager.ChangeLanguage(selectedLanguageCode);
			CloseDialoge (language);
		} else {
			FirstViewGame();
		}
	}

	private void CloseDialoge(SmartCultureInfo language) {
		if(language.languageCode == "ar") {
			backgroundSprite.sprite = backgroundArabi;
		} else {
			backgroundSprite.sprite = backgroundNormal;
		}
		splash.gameObject.SetActive (true);
		enabled = false;
	}

	void OnGUI()
	{
		float width = 400.0f;
		float height = 50.0f;
		float offSetX = (Screen.width-width)/2;

		GUILayout.BeginArea(new Rect(offSetX, 200, width, 500));
		GUILayout.Label("Select Language");
		
		foreach(SmartCultureInfo language in availableLanguages)
		{
			if(GUILayout.Button(language.englishName, GUILayout.Width(width), GUILayout.Height(height)))
			{
				// A click applies the chosen culture and closes the picker; each button is
				// labelled with the language's English name.
				languageManager.ChangeLanguage(language);
				CloseDialoge(language);
			}
		}
		
		GUILayout.EndArea();
	}
}
