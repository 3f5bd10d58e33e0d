/*
 * Builds the level-selection screen from the lock state held in GameManager.INSTANCE.levelList.
 * Each time the page is enabled it destroys the lock sprites and score labels it spawned before
 * and refreshes unlocks. For every level it then either disables the buttons and adds a lock
 * sprite with a required-score label, or enables the button with a record label. Finally it
 * reloads localized button textures and selects Iraq. Selecting a level deselects the previous
 * one, highlights its paired image button and writes the level name to
 * GameManager.INSTANCE.selectedLevel, which SelectWeaponPage passes to LoadingManager when
 * starting.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SelectLevelPage : MonoBehaviour
{

	public Button back_btn;

	public Button iraq_btn;

	public Button iraq_image_btn;

	public Button syria_btn;

	public Button syria_image_btn;

	public Button qaza_btn;

	public Button qaza_image_btn;

	public Button selectWeapon;

	public Transform weaponSelectPage;

	public SpriteRenderer lockSprite;

	public GUIText statsText;

	/// <summary>
	/// The level button now selected, or null once deselectLevel has run; selectLevel relies on it
	/// to know what to undo.
	/// </summary>
	private Button currentLevel;

	/// <summary>
	/// Lock sprites spawned by lockLevel during the current enable; DeleteAddedInstance destroys
	/// them so repeated openings do not stack copies.
	/// </summary>
	private List<SpriteRenderer> lockImageList = new List<SpriteRenderer>();

	/// <summary>
	/// Score labels spawned by ShowRequirementScore and ShowLevelRecord, cleared the same way as
	/// lockImageList.
	/// </summary>
	private List<GUIText> guiTextList = new List<GUIText>();



	/// <summary>
	/// Handlers are attached once here rather than in OnEnable, so reopening the page does not
	/// subscribe them again and fire each click twice.
	/// </summary>
	private void Start()
	{
		AddEventToButtons();
	}

	private void OnEnable()
	{
		// Clearing first keeps the lock sprites and labels created below from piling on top of
		// those from the last opening.
		DeleteAddedInstance();
		
		GameManager.INSTANCE.UnlockLevelsByScore();
		// Unlocking must happen before this pass so that levels which just passed their score show
		// as open.
		checkLevelLocking();

		SetButtonLocalize();	

		// Runs after checkLevelLocking because enableButton and disableButton call
		// deselectedButton, which would otherwise wipe this highlight.
		IraqButtonPressed();
		selectWeapon.deselectedButton();
		back_btn.deselectedButton();
	}

	/// <summary>
	/// Textures are fetched again on every enable, so a language changed on the settings page shows
	/// up the next time this page opens. Each sprite uses the full texture with a centred pivot.
	/// </summary>
	private void SetButtonLocalize()
	{
		Texture2D backNormal		= LanguageController.INSTANCE.languageManager.GetTexture("Button.back_n")			as Texture2D;
		Texture2D backActive		= LanguageController.INSTANCE.languageManager.GetTexture("Button.back_h")			as Texture2D;
		
		Texture2D iraqNormal		= LanguageController.INSTANCE.languageManager.GetTexture("Button.iraq_n")			as Texture2D;
		Texture2D iraqActive		= LanguageController.INSTANCE.languageManager.GetTexture("Button.iraq_h")			as Texture2D;
		
		Texture2D syriaNormal		= LanguageController.INSTANCE.languageManager.GetTexture("Button.syria_n")		as Texture2D;
		Texture2D syriaActive		= LanguageController.INSTANCE.languageManager.GetTexture("Button.syria_h")		as Texture2D;
		
		Texture2D qazaNormal 		= LanguageController.INSTANCE.languageManager.GetTexture("Button.qaza_n")			as Texture2D;
		Texture2D qazaActive 		= LanguageController.INSTANCE.languageManager.GetTexture("Button.qaza_h")			as Texture2D;

		Texture2D selectWeaponNormal = LanguageController.INSTANCE.languageManager.GetTexture("Button.selectWeapon_n")	as Texture2D;
		Texture2D selectWeaponActive = LanguageController.INSTANCE.languageManager.GetTexture("Button.selectWeapon_h")	as Texture2D;
		

		back_btn.imageButtonHover		= Sprite.Create(backActive, 		new Rect(0, 0, backNormal.width, backNormal.height), 		new Vector2(0.5f, 0.5f));
		back_btn.imageButtonNormal		= Sprite.Create(backNormal, 		new Rect(0, 0, backActive.width, backActive.height), 		new Vector2(0.5f, 0.5f));
		
		iraq_btn.imageButtonNormal		= Sprite.Create(iraqNormal,			new Rect(0, 0, iraqNormal.width, iraqNormal.height), 		new Vector2(0.5f, 0.5f));
		iraq_btn.imageButtonHover		= Sprite.Create(iraqActive,			new Rect(0, 0, iraqNormal.width, iraqNormal.height), 		new Vector2(0.5f, 0.5f));
		
		
		syria_btn.imageButtonNormal		= Sprite.Create(syriaNormal,		new Rect(0, 0, syriaNormal.width, syriaNormal.height), 		new Vector2(0.5f, 0.5f));
		syria_btn.imageButtonHover		= Sprite.Create(syriaActive,		new Rect(0, 0, syriaActive.width, syriaActive.height), 		new Vector2(0.5f, 0.5f));
		
		qaza_btn.imageButtonNormal		= Sprite.Create(qazaNormal, 		new Rect(0, 0, qazaNormal.width, qazaNormal.height), 		new Vector2(0.5f, 0.5f));
		qaza_btn.imageButtonHover		= Sprite.Create(qazaActive, 		new Rect(0, 0, qazaActive.width, qazaActive.height), 		new Vector2(0.5f, 0.5f));

		selectWeapon.imageButtonNormal	= Sprite.Create(selectWeaponNormal, new Rect(0, 0, selectWeaponNormal.width, selectWeaponNormal.height), 	new Vector2(0.5f, 0.5f));
		selectWeapon.imageButtonHover	= Sprite.Create(selectWeaponActive, new Rect(0, 0, selectWeaponActive.width, selectWeaponActive.height), 	new Vector2(0.5f, 0.5f));


		// Showing the normal sprite resets any hover look left over from the previous visit.
		back_btn.spriteRenderer.sprite		= back_btn.imageButtonNormal;

		iraq_btn.spriteRenderer.sprite		= iraq_btn.imageButtonNormal;

		syria_btn.spriteRenderer.sprite		= syria_btn.imageButtonNormal;

		qaza_btn.spriteRenderer.sprite		= qaza_btn.imageButtonNormal;

		selectWeapon.spriteRenderer.sprite	= selectWeapon.imageButtonNormal;
	}

	private void AddEventToButtons()
	{
		back_btn.OnClick += BackButtonPressed;

		selectWeapon.OnClick += SelectWeaponButtonPressed;

		iraq_btn.OnClick += IraqButtonPressed;

		syria_btn.OnClick += SyriaButtonPressed;

		qaza_btn.OnClick += QazaButtonPressed;
	}

	private void checkLevelLocking()
	{
		// Each level name is routed through getImageButton, disableButton or enableButton, which
		// only recognise "Iraq", "Syria" and "Qaza".
		foreach (Level level in GameManager.INSTANCE.levelList)
		{
			if (level.isLock)
			{
				lockLevel(level.name);
			}
			else
			{
				UnlockLevel(level.name);
			}
		}
	}
	
	private void QazaButtonPressed()
	{
		selectLevel(qaza_btn);
	}

	private void SyriaButtonPressed()
	{
		selectLevel(syria_btn);
	}

	private void IraqButtonPressed()
	{
		selectLevel(iraq_btn);
	}

	private void SelectWeaponButtonPressed()
	{
		FirstMenuController.INSTANCE.LoadPage(weaponSelectPage);
	}

	private void BackButtonPressed()
	{
		FirstMenuController.INSTANCE.LoadPrevPage();
	}

	/// <summary>
	/// For example, with Syria selected, pressing Qaza first calls deselectLevel, which re-enables
	/// Syria's collider and unhighlights its image. Qaza's collider is then switched off so it
	/// cannot be clicked again while chosen, and selectedLevel becomes "Qaza".
	/// </summary>
	private void selectLevel(Button button)
	{
		if (currentLevel != null)
		{
			deselectLevel(currentLevel);
		}

		currentLevel		 = button;
		currentLevel.enableCollider = false;
		currentLevel.selectedButton();

		if (currentLevel == iraq_btn)
		{
			iraq_image_btn.selectedButton();

			GameManager.INSTANCE.selectedLevel = "Iraq";
		}
		else if (currentLevel == qaza_btn)
		{
			qaza_image_btn.selectedButton();

			GameManager.INSTANCE.selectedLevel = "Qaza";
		}
		else if (currentLevel == syria_btn)
		{
			syria_image_btn.selectedButton();

			GameManager.INSTANCE.selectedLevel = "Syria";
		}
	}

	/// <summary>
	/// Chooses which image button to unhighlight from currentLevel, so it must run before
	/// currentLevel is reassigned, as selectLevel does.
	/// </summary>
	private void deselectLevel(Button button)
	{
		button.enableCollider = true;
		button.deselectedButton();

		if (currentLevel == iraq_btn)
		{
			iraq_image_btn.deselectedButton();
		}
		else if (currentLevel == syria_btn)
		{
			syria_image_btn.deselectedButton();
		}
		else if (currentLevel == qaza_btn)
		{
			qaza_image_btn.deselectedButton();
		}

		currentLevel = null;
	}

	/// <summary>
	/// Locks both buttons of the level, then places a lock sprite 0.1 units to the left of the
	/// image button.
	/// </summary>
	private void lockLevel(string name)
	{
		Button imageButton	= getImageButton(name);

		disableButton(name);
		
		Vector3 pos			= imageButton.transform.position;
		pos.x -= 0.1f;

		if (imageButton != null)
		{
			ShowRequirementScore(name);

			SpriteRenderer lockImage = (SpriteRenderer) Instantiate(lockSprite, pos, Quaternion.identity);
			lockImageList.Add(lockImage);
			lockImage.transform.parent = transform;
			// One sorting step above the image button draws the lock over it.
			lockImage.sortingOrder = imageButton.spriteRenderer.sortingOrder + 1;
		}
	}

	private void UnlockLevel(string levelName)
	{
		enableButton(levelName);

		ShowLevelRecord(levelName);
	}

	private void ShowRequirementScore(string levelName)
	{
		Button imageButton	= getImageButton(levelName);

		Vector3 imagePos	= imageButton.transform.position;
		
		GUIText guiText		= Instantiate(statsText) as GUIText;
		guiTextList.Add(guiText);

		guiText.transform.parent		= transform;
		// The GUIText is placed by viewport coordinates from 0 to 1, so the image's world position
		// is converted. An image at screen centre gives roughly (0.5, 0.5).
		guiText.transform.position		= Camera.main.WorldToViewportPoint(imagePos);
		// The label reads as the required score, then " : ", then the localized caption.
		guiText.text					= GameManager.INSTANCE.GetRequirementLevel(levelName) + " : " +
										  LanguageController.INSTANCE.languageManager.GetTextValue("Text.requiredScore");
		guiText.enabled					= true;
	}

	private void ShowLevelRecord(string levelName)
	{
		Button imageButton	= getImageButton(levelName);

		Vector3 imagePos	= imageButton.transform.position;
		
		GUIText guiText		= Instantiate(statsText) as GUIText;
		guiTextList.Add(guiText);

		guiText.transform.parent		= transform;
		guiText.transform.position		= Camera.main.WorldToViewportPoint(imagePos);
		// Same placement as ShowRequirementScore, but the number comes from HighScoreManager for
		// the level.
		guiText.text					= HighScoreManager.INSTANCE.GetScoreByLevel(levelName) + " : " +
										  LanguageController.INSTANCE.languageManager.GetTextValue("Text.record");
		guiText.enabled					= true;
	}

	/// <summary>
	/// Returns null for any name other than the three levels.
	/// </summary>
	private Button getImageButton(string name)
	{
		if (name == "Iraq")
		{
			return iraq_image_btn;
		}
		else if (name == "Syria")
		{
			return syria_image_btn;
		}
		else if (name == "Qaza")
		{
			return qaza_image_btn;
		}

		return null;
	}

	private void DeleteAddedInstance()
	{
		foreach (GUIText gui in guiTextList)
		{
			UnityEngine.Object.Destroy(gui.gameObject);
		}

		foreach (SpriteRenderer img in lockImageList)
		{
			UnityEngine.Object.Destroy(img.gameObject);
		}

		guiTextList.Clear();
		lockImageList.Clear();

		// Dropping the selection here lets OnEnable start again from Iraq with no stale highlight.
		if (currentLevel != null)
		{
			deselectLevel(currentLevel);
		}
	}

	/// <summary>
	/// Switching off the colliders of both the level button and its image button makes a locked
	/// level unclickable.
	/// </summary>
	private void disableButton(string name)
	{
		if (name == "Iraq")
		{
			iraq_image_btn.enableCollider	= false;
			iraq_btn.enableCollider			= false;
			iraq_image_btn.deselectedButton();
			iraq_btn.deselectedButton();
		}
		else if (name == "Syria")
		{
			syria_image_btn.enableCollider	= false;
			syria_btn.enableCollider		= false;
			syria_btn.deselectedButton();
			syria_image_btn.deselectedButton();
		}
		else if (name == "Qaza")
		{
			qaza_image_btn.enableCollider	= false;
			qaza_btn.enableCollider			= false;
			qaza_btn.deselectedButton();
			qaza_image_btn.deselectedButton();
		}
	}

	/// <summary>
	/// Only the level button's collider is turned back on here; the image button's collider is left
	/// as it is.
	/// </summary>
	private void enableButton(string name)
	{
		if (name == "Iraq")
		{
			iraq_btn.enableCollider			= true;
			iraq_image_btn.deselectedButton();
			iraq_btn.deselectedButton();
		}
		else if (name == "Syria")
		{
			syria_btn.enableCollider		= true;
			syria_btn.deselectedButton();
			syria_image_btn.deselectedButton();
		}
		else if (name == "Qaza")
		{
			qaza_btn.enableCollider			= true;
			qaza_btn.deselectedButton();
			qaza_image_btn.deselectedButton();
		}
	}
}
