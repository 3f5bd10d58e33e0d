/*
 * Runs the weapon-selection page that comes after the level page. On each enable it reloads
 * localized button textures and selects "shaher" as the default weapon. Choosing a weapon works
 * like choosing a level: one current button with its collider disabled, a highlighted paired
 * image, and the choice written to GameManager.INSTANCE.selectedWeapon. Start loads the scene
 * named by GameManager.INSTANCE.selectedLevel through LoadingManager.
 */
using SmartLocalization;
using UnityEngine;

public class SelectWeaponPage : MonoBehaviour
{

	public Button back_btn;

	public Button start_btn;

	public Button shaher_btn;

	public Button sayad_btn;

	public Button shaher_image;

	public Button sayad_image;

	/// <summary>
	/// The weapon button now selected; it stays set after deselectButton because selectButton
	/// overwrites it right away.
	/// </summary>
	private Button currentWeapon;
	


	private void Start()
	{
		AddEventToButtons();
	}

	private void OnEnable()
	{
		SetButtonLocalize();	

		// Selecting the default first also clears a weapon picked on an earlier visit. The
		// explicit sayad resets cover the first opening, when currentWeapon is still null.
		ShaherButtonPressed();
		sayad_btn.deselectedButton();
		sayad_image.deselectedButton();
		back_btn.deselectedButton();
	}

	/// <summary>
	/// Runs on every enable, so a language change made elsewhere appears when the page reopens.
	/// </summary>
	private void SetButtonLocalize()
	{
		Texture2D backNormal		= LanguageController.INSTANCE.languageManager.GetTexture("Button.back_n")	as Texture2D;
		Texture2D backActive		= LanguageController.INSTANCE.languageManager.GetTexture("Button.back_h")	as Texture2D;
		
		Texture2D startNormal		= LanguageController.INSTANCE.languageManager.GetTexture("Button.start_n")	as Texture2D;
		Texture2D startActive		= LanguageController.INSTANCE.languageManager.GetTexture("Button.start_h")	as Texture2D;
		
		Texture2D shaherNormal		= LanguageController.INSTANCE.languageManager.GetTexture("Button.shaher_n")	as Texture2D;
		Texture2D shaherActive		= LanguageController.INSTANCE.languageManager.GetTexture("Button.shaher_h")	as Texture2D;
		
		Texture2D sayadNormal 		= LanguageController.INSTANCE.languageManager.GetTexture("Button.sayad_n")	as Texture2D;
		Texture2D sayadActive 		= LanguageController.INSTANCE.languageManager.GetTexture("Button.sayad_h")	as Texture2D;



		back_btn.imageButtonNormal		= Sprite.Create(backNormal, 	new Rect(0, 0, backNormal.width, backNormal.height), 		new Vector2(0.5f, 0.5f));
		back_btn.imageButtonHover		= Sprite.Create(backActive, 	new Rect(0, 0, backNormal.width, backNormal.height), 		new Vector2(0.5f, 0.5f));
		
		
		start_btn.imageButtonHover		= Sprite.Create(startActive,	new Rect(0, 0, startActive.width, startActive.height), 		new Vector2(0.5f, 0.5f));
		start_btn.imageButtonNormal		= Sprite.Create(startNormal,	new Rect(0, 0, startNormal.width, startNormal.height), 		new Vector2(0.5f, 0.5f));
		
		
		shaher_btn.imageButtonNormal	= Sprite.Create(shaherNormal,	new Rect(0, 0, shaherActive.width, shaherActive.height), 	new Vector2(0.5f, 0.5f));
		shaher_btn.imageButtonHover		= Sprite.Create(shaherActive,	new Rect(0, 0, shaherActive.width, shaherActive.height), 	new Vector2(0.5f, 0.5f));
		
		sayad_btn.imageButtonHover		= Sprite.Create(sayadActive,	new Rect(0, 0, sayadActive.width, sayadActive.height), 		new Vector2(0.5f, 0.5f));
		sayad_btn.imageButtonNormal		= Sprite.Create(sayadNormal, 	new Rect(0, 0, sayadNormal.width, sayadNormal.height), 		new Vector2(0.5f, 0.5f));


		back_btn.spriteRenderer.sprite		= back_btn.imageButtonNormal;

		start_btn.spriteRenderer.sprite		= start_btn.imageButtonNormal;

		shaher_btn.spriteRenderer.sprite		= shaher_btn.imageButtonNormal;

		sayad_btn.spriteRenderer.sprite		= sayad_btn.imageButtonNormal;
	}

	private void AddEventToButtons()
	{
		back_btn.OnClick += BackButtonPressed;

		start_btn.OnClick += StartButtonPressed;

		shaher_btn.OnClick += ShaherButtonPressed;

		sayad_btn.OnClick += SayadButtonPressed;
	}

	private void SayadButtonPressed()
	{
		selectButton(sayad_btn);
	}

	private void ShaherButtonPressed()
	{
		selectButton(shaher_btn);
	}

	private void BackButtonPressed()
	{
		FirstMenuController.INSTANCE.LoadPrevPage();
	}

	private void StartButtonPressed()
	{
		// The level name set on the level page becomes the scene to load. The meaning of the false
		// flag lies in LoadingManager.
		LoadingManager.LoadLevel(GameManager.INSTANCE.selectedLevel, false);
	}

	/// <summary>
	/// For example, with sayad chosen, pressing shaher re-enables sayad's collider and unhighlights
	/// its image, then disables shaher's collider and stores "shaher".
	/// </summary>
	public void selectButton(Button button)
	{
		if (currentWeapon != null)
		{
			deselectButton(currentWeapon);
		}

		currentWeapon = button;
		currentWeapon.enableCollider		= false;
		currentWeapon.selectedButton();

		if (currentWeapon == shaher_btn)
		{
			shaher_image.selectedButton();

			GameManager.INSTANCE.selectedWeapon = "shaher";
		}
		else if (currentWeapon == sayad_btn)
		{
			sayad_image.selectedButton();

			GameManager.INSTANCE.selectedWeapon = "sayad";
		}
	}

	/// <summary>
	/// Picks the image to unhighlight from the button passed in. It does not touch currentWeapon.
	/// </summary>
	public void deselectButton(Button button)
	{
		button.enableCollider		= true;
		button.deselectedButton();

		if (button == shaher_btn)
		{
			shaher_image.deselectedButton();
		}
		else if (button == sayad_btn)
		{
			sayad_image.deselectedButton();
		}
	}
}
