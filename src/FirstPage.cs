/*
 * Builds the main menu page: each time it is shown it loads localized normal and hover textures
 * for its six buttons, turns them into sprites, shows the normal sprite and clears any selection.
 * Clicks on five buttons open another page through FirstMenuController.LoadPage, which puts this
 * page on the back stack, and the exit button asks QuitMessage to show its prompt.
 */
using UnityEngine;

public class FirstPage : MonoBehaviour
{

    /// <summary>
    /// All six buttons must be assigned, since OnEnable reads each of them and a missing one throws
    /// a null reference there.
    /// </summary>
    public Button settings_btn;
    public Button characters_btn;
    public Button scores_btn;
    public Button exit_btn;
    public Button fight_btn;
	public Button profile_btn;

    /// <summary>
    /// Each target page must be assigned, since LoadPage reads its gameObject as soon as the
    /// matching button is clicked.
    /// </summary>
    public Transform selectLevelPage;
    public Transform infosPage;
	public Transform profilePage;
    public Transform highscorePage;
    public Transform settingPage;

    /// <summary>
    /// Handlers are attached here rather than in OnEnable, so each is added once even though the
    /// page is hidden and shown many times.
    /// </summary>
    void Start()
    {
        AddEventToButtons();   
    }

    /// <summary>
    /// OnEnable runs on every activation, including those done by LoadPage and LoadPrevPage, so the
    /// language in use when the page appears decides its textures.
    /// </summary>
    void OnEnable()
    {
        SetButtonLocalize();
        DeselectAllButtons();
    }

    void SetButtonLocalize()
    {

        // The as cast gives null for an asset that is not a Texture2D, and the width read below
        // would then fail, so each key must name a Texture2D.
        Texture2D setting_btn_texN = LanguageController.INSTANCE.languageManager.GetTexture("Button.settings_n") as Texture2D;
        Texture2D setting_btn_texH = LanguageController.INSTANCE.languageManager.GetTexture("Button.settings_h") as Texture2D;

        Texture2D characters_btn_texN = LanguageController.INSTANCE.languageManager.GetTexture("Button.characters_n") as Texture2D;
        Texture2D characters_btn_texH = LanguageController.INSTANCE.languageManager.GetTexture("Button.characters_h") as Texture2D;

        Texture2D scores_btn_texN = LanguageController.INSTANCE.languageManager.GetTexture("Button.scores_n") as Texture2D;
        Texture2D scores_btn_texH = LanguageController.INSTANCE.languageManager.GetTexture("Button.scores_h") as Texture2D;

        Texture2D exit_btn_texN = LanguageController.INSTANCE.languageManager.GetTexture("Button.exit_n") as Texture2D;
        Texture2D exit_btn_texH = LanguageController.INSTANCE.languageManager.GetTexture("Button.exit_h") as Texture2D;

        Texture2D fight_btn_texN = LanguageController.INSTANCE.languageManager.GetTexture("Button.fight_n") as Texture2D;
        Texture2D fight_btn_texH = LanguageController.INSTANCE.languageManager.GetTexture("Button.fight_h") as Texture2D;

		Texture2D profile_btn_texN = LanguageController.INSTANCE.languageManager.GetTexture("Button.profile_n") as Texture2D;
		Texture2D profile_btn_texH = LanguageController.INSTANCE.languageManager.GetTexture("Button.profile_h") as Texture2D;


        // Each sprite spans the whole texture, with its pivot at the centre.
        settings_btn.imageButtonNormal = Sprite.Create(setting_btn_texN, new Rect(0, 0, setting_btn_texN.width, setting_btn_texN.height), new Vector2(0.5f, 0.5f));
        settings_btn.imageButtonHover = Sprite.Create(setting_btn_texH, new Rect(0, 0, setting_btn_texH.width, setting_btn_texH.height), new Vector2(0.5f, 0.5f));

        characters_btn.imageButtonNormal = Sprite.Create(characters_btn_texN, new Rect(0, 0, characters_btn_texN.width, characters_btn_texN.height), new Vector2(0.5f, 0.5f));
        characters_btn.imageButtonHover = Sprite.Create(characters_btn_texH, new Rect(0, 0, characters_btn_texH.width, characters_btn_texH.height), new Vector2(0.5f, 0.5f));

        scores_btn.imageButtonNormal = Sprite.Create(scores_btn_texN, new Rect(0, 0, scores_btn_texN.width, scores_btn_texN.height), new Vector2(0.5f, 0.5f));
        scores_btn.imageButtonHover = Sprite.Create(scores_btn_texH, new Rect(0, 0, scores_btn_texH.width, scores_btn_texH.height), new Vector2(0.5f, 0.5f));

        exit_btn.imageButtonNormal = Sprite.Create(exit_btn_texN, new Rect(0, 0, exit_btn_texN.width, exit_btn_texN.height), new Vector2(0.5f, 0.5f));
        exit_btn.imageButtonHover = Sprite.Create(exit_btn_texH, new Rect(0, 0, exit_btn_texH.width, exit_btn_texH.height), new Vector2(0.5f, 0.5f));

        fight_btn.imageButtonNormal = Sprite.Create(fight_btn_texN, new Rect(0, 0, fight_btn_texN.width, fight_btn_texN.height), new Vector2(0.5f, 0.5f));
        fight_btn.imageButtonHover = Sprite.Create(fight_btn_texH, new Rect(0, 0, fight_btn_texH.width, fight_btn_texH.height), new Vector2(0.5f, 0.5f));

		profile_btn.imageButtonNormal = Sprite.Create(profile_btn_texN, new Rect(0, 0, profile_btn_texN.width, profile_btn_texN.height), new Vector2(0.5f, 0.5f));
		profile_btn.imageButtonHover = Sprite.Create(profile_btn_texH, new Rect(0, 0, profile_btn_texH.width, profile_btn_texH.height), new Vector2(0.5f, 0.5f));
        
        //First set the sprites for the normal state on all buttons
        settings_btn.spriteRenderer.sprite = settings_btn.imageButtonNormal;
        characters_btn.spriteRenderer.sprite = characters_btn.imageButtonNormal;
        scores_btn.spriteRenderer.sprite = scores_btn.imageButtonNormal;
        exit_btn.spriteRenderer.sprite = exit_btn.imageButtonNormal;
        fight_btn.spriteRenderer.sprite = fight_btn.imageButtonNormal;
		profile_btn.spriteRenderer.sprite = profile_btn.imageButtonNormal;
    }

    void AddEventToButtons()
    {
        // Each button is mapped to exactly one handler.
        fight_btn.OnClick += FightButtonPressed;
        settings_btn.OnClick += SettingsButtonPressed;
        characters_btn.OnClick += CharactersButtonPressed;
        exit_btn.OnClick += ExitButtonPressed;
        scores_btn.OnClick += ScoreButtonPressed;
		profile_btn.OnClick += ProfileButtonPressed;
    }

	void ProfileButtonPressed(){
			// Loading through the controller pushes this page onto its stack, so a later
			// LoadPrevPage returns here.
			FirstMenuController.INSTANCE.LoadPage(profilePage);
	}

    void FightButtonPressed()
    {
           FirstMenuController.INSTANCE.LoadPage(selectLevelPage);
    }

    void SettingsButtonPressed()
    {
        FirstMenuController.INSTANCE.LoadPage(settingPage);
    }

    void CharactersButtonPressed()
    {
		FirstMenuController.INSTANCE.LoadPage(infosPage);
    }

    void ScoreButtonPressed()
    {
        FirstMenuController.INSTANCE.LoadPage(highscorePage);
    }

    void ExitButtonPressed()
    {
			// Exit does not leave the application here; it hands over to the QuitMessage prompt.
			QuitMessage.INSTANCE.ShowQuitMessage();
    }

    void DeselectAllButtons()
    {
        // This runs on each activation, so all six buttons are deselected whenever the page
        // reappears.
        settings_btn.deselectedButton();
        characters_btn.deselectedButton();
        scores_btn.deselectedButton();
        exit_btn.deselectedButton();
        fight_btn.deselectedButton();
		profile_btn.deselectedButton();
    }
	

}
