/*
 * Draws the settings screen with Unity's immediate-mode GUI: a titled box, a volume slider bound
 * to AudioListener.volume and one button per available language. Start caches the language list
 * and builds the text style. OnEnable fetches the language manager and relocalizes the back
 * button. Clicking a language switches it, refreshes this page's back-button sprites and asks
 * FirstMenuController to update its captions.
 */
using System.Collections.Generic;
using SmartLocalization;
using UnityEngine;

public class SettingsPage : MonoBehaviour
{
	private LanguageManager languageManager;

	public List<SmartCultureInfo> availableLanguages;
	
	public Button back_btn;

	private GUIStyle textGUIStyle;


	
	private void Start()
	{
		availableLanguages = LanguageController.INSTANCE.GetAvailableLanguage();

		AddEventToButtons();

		setTextStyle();

	}

	/// <summary>
	/// The manager is read here, before OnGUI first uses it, rather than once in Start.
	/// </summary>
	private void OnEnable()
	{
		languageManager = LanguageController.INSTANCE.languageManager;
		SetButtonLocalize();	

		DeselectAllButtons();
	}

	private void SetButtonLocalize()
	{
		Texture2D backNormal		= languageManager.GetTexture("Button.back_n")	as Texture2D;
		Texture2D backActive		= languageManager.GetTexture("Button.back_h")	as Texture2D;
		
		back_btn.imageButtonNormal		= Sprite.Create(backNormal, 	new Rect(0, 0, backActive.width, backNormal.height), 		new Vector2(0.5f, 0.5f));
		back_btn.imageButtonHover		= Sprite.Create(backActive, 	new Rect(0, 0, backActive.width, backActive.height), 		new Vector2(0.5f, 0.5f));
		

		back_btn.spriteRenderer.sprite		= back_btn.imageButtonNormal;
	}

	private void AddEventToButtons()
	{
		back_btn.OnClick += BackButtonPressed;
	}

	private void BackButtonPressed()
	{
		FirstMenuController.INSTANCE.LoadPrevPage();
	}

	private void DeselectAllButtons()
	{
		back_btn.deselectedButton();
	}

	private void setTextStyle()
	{
		textGUIStyle			= new GUIStyle();
		textGUIStyle.fontSize	= 20;
		textGUIStyle.font		= FontAssets.INSTANCE.getBeirutFont();
		textGUIStyle.fontStyle	= FontStyle.Bold;
		textGUIStyle.alignment	= TextAnchor.MiddleCenter;

		GUIStyleState guiState = new GUIStyleState();
		guiState.textColor		= Color.white;
		textGUIStyle.normal		= guiState;
	}

	void OnGUI()
	{ 
		int boxWidth = 380;
		int boxHeight = 200;
		int screenWidth = Screen.width;
		int screenHeight = Screen.height;
		// The subtraction and halving are done in integers before the result becomes a float. With
		// a 1280-pixel-wide screen, (1280 - 760) / 2 gives 260, and a 720-pixel-high screen gives
		// (720 - 400) / 2 = 160 for boxPosY.
		float boxPosX = (screenWidth - (boxWidth * 2)) / 2;
		float boxPosY = (screenHeight - (boxHeight * 2)) / 2;

		GUI.BeginGroup(new Rect(boxPosX, boxPosY, boxWidth, boxHeight));
		GUI.Box(new Rect(0, 25, boxWidth, boxHeight / 2), languageManager.GetTextValue("Text.settings"),textGUIStyle);
		GUI.Label(new Rect(10, 100, 100, 30), languageManager.GetTextValue("Text.volume"),textGUIStyle);
		// The slider returns a value from 0 to 1, which is written straight back, so dragging
		// changes the global volume on that frame.
		AudioListener.volume = GUI.HorizontalSlider(new Rect(120, 105, 200, 30), AudioListener.volume, 0, 1);
		// The volume is shown to two decimals, for example "(0.75)".
		GUI.Label(new Rect(330, 100, 50, 30), "(" + AudioListener.volume.ToString("f2") + ")",textGUIStyle);
		GUI.EndGroup();

		GUI.Label(new Rect(boxPosX + 135, 330, 100, 30), languageManager.GetTextValue("Text.selectLanguage"),textGUIStyle);

		float buttonWidth = 250;
		float buttonHeight = 25;
		GUILayout.BeginArea(new Rect(boxPosX + 50, 370, boxWidth, 500));
		foreach (SmartCultureInfo language in availableLanguages)
		{
			if (GUILayout.Button(language.englishName, GUILayout.Width(buttonWidth), GUILayout.Height(buttonHeight)))
			{
				// Captions elsewhere only change because of the two refresh calls that follow.
				languageManager.ChangeLanguage(language);

				SetButtonLocalize();

				FirstMenuController.INSTANCE.SetCaptions();
			}
		}
		GUILayout.EndArea();  
	} 
}
