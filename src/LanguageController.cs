/*
 * Picks the startup language through Smart Localization, saves every later language change to
 * PlayerPrefs, updates the font to match, and exposes the supported-language list.
 */
using UnityEngine;
using System.Collections.Generic;
using SmartLocalization;

public class LanguageController : Singleton<LanguageController>  {
	public const string LANGUAGE_SELECTED_CODE_PREFS = "lenguageSelectedCode_v1.1";
    public LanguageManager languageManager; //do not remove public
    public List<SmartCultureInfo> availableLanguages; //do not remove public

    void Start()
    {        
		Initialize();
    }

    void Initialize() {
        // The null check makes initialization run once, whether it is reached from Start or from
        // an earlier GetLanguageManager call.
        if (languageManager == null) {
            languageManager = LanguageManager.Instance;
            // Subscribing before any ChangeLanguage call lets OnChangeLanguage also handle the
            // startup choice.
            languageManager.OnChangeLanguage += OnChangeLanguage;
            // A stored flag of 1 restores the saved language code; any other value, including the
            // missing key's default of 0, takes the default path below.
            if(PlayerPrefs.GetInt(GameManager.IS_FIRST_TIME_RUN_GAME)==1) {
                string codeLanguage = PlayerPrefs.GetString(LANGUAGE_SELECTED_CODE_PREFS);
				languageManager.ChangeLanguage (codeLanguage);
			}
			else {
				//default language
				languageManager.ChangeLanguage("en-US");

				// A supported system language replaces the default on a first run; a saved choice
				// is kept.
				SmartCultureInfo systemLanguage = languageManager.GetSupportedSystemLanguage();
				if(systemLanguage != null)
					languageManager.ChangeLanguage(systemLanguage);
			}

			availableLanguages = GetAvailableLanguage();        

        }
    }

    public LanguageManager GetLanguageManager()
    {
        Initialize();
        return languageManager;
    }

    void OnChangeLanguage(LanguageManager currentLanguage)
    {
        languageManager = currentLanguage;
		PlayerPrefs.SetString(LANGUAGE_SELECTED_CODE_PREFS,currentLanguage.LoadedLanguage);
		FontAssets.INSTANCE.SetLocalizeFont(currentLanguage.LoadedLanguage);
    }

    public List<SmartCultureInfo> GetAvailableLanguage()
    {
        if (languageManager.NumberOfSupportedLanguages > 0)
        {
            return languageManager.GetSupportedLanguages();
        }
        Debug.LogError("No languages are created!, Open the Smart Localization plugin at Window->Smart Localization and create your language!");
        // With no languages this returns null, so availableLanguages can be null.
        return null;
    }

}
