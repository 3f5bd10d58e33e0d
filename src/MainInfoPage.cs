/*
 * Info menu page that swaps its four buttons' images for the current language and routes their
 * clicks to the page controller. Start subscribes the click handlers once. OnEnable reloads the
 * textures and clears each button's selected state every time the page is shown. The friends,
 * enemies and weapon buttons open their linked page through FirstMenuController, and back returns
 * to the previous page.
 */
using UnityEngine;

public class MainInfoPage : MonoBehaviour {

	public Button back_btn;
	public Button friends_btn;
	public Button enemies_btn;
	public Button weapon_btn;
	public Transform weaponPage;
	public Transform enemyPage;
	public Transform friendsPage;

	/// <summary>
	/// Subscribing here rather than in OnEnable keeps the handlers from being added again each time
	/// the page is re-enabled, because Start runs once per lifetime.
	/// </summary>
	void Start () {
		AddEventToButtons();
	}

	/// <summary>
	/// Runs on every activation, so the textures are fetched afresh from the language manager each
	/// time the page opens.
	/// </summary>
	void OnEnable() {
		SetButtonLocalize ();
		friends_btn.deselectedButton();
		back_btn.deselectedButton();
		enemies_btn.deselectedButton();
		weapon_btn.deselectedButton();
	}

	private void SetButtonLocalize() {
		// Each key gives a normal (_n) and hover (_h) texture. The as-cast yields null if the
		// asset is not a Texture2D, and the Sprite.Create calls below would then throw when
		// reading its width.
		Texture2D backn = Singleton<LanguageController>.INSTANCE.languageManager.GetTexture ("Button.back_n") as Texture2D;
		Texture2D backh = Singleton<LanguageController>.INSTANCE.languageManager.GetTexture ("Button.back_h") as Texture2D;

		Texture2D friendn = Singleton<LanguageController>.INSTANCE.languageManager.GetTexture ("Button.friends_n") as Texture2D;
		Texture2D friendh = Singleton<LanguageController>.INSTANCE.languageManager.GetTexture ("Button.friends_h") as Texture2D;
		Texture2D enemiesn = Singleton<LanguageController>.INSTANCE.languageManager.GetTexture ("Button.enemies_n") as Texture2D;
		Texture2D enemiesh = Singleton<LanguageController>.INSTANCE.languageManager.GetTexture ("Button.enemies_h") as Texture2D;
		Texture2D weaponn = Singleton<LanguageController>.INSTANCE.languageManager.GetTexture ("Button.weapon_n") as Texture2D;
		Texture2D weaponh = Singleton<LanguageController>.INSTANCE.languageManager.GetTexture ("Button.weapon_h") as Texture2D;

		// Each sprite covers the whole texture and has a centred pivot (0.5, 0.5).
		back_btn.imageButtonNormal =  Sprite.Create (backn, new Rect (0, 0, backn.width, backn.height), new Vector2(0.5f, 0.5f));
		back_btn.imageButtonHover =  Sprite.Create (backh, new Rect (0, 0, backn.width, backn.height), new Vector2(0.5f, 0.5f));

		friends_btn.imageButtonNormal = Sprite.Create (friendn, new Rect (0, 0, friendn.width, friendn.height), new Vector2(0.5f, 0.5f));
		friends_btn.imageButtonHover = Sprite.Create (friendh, new Rect (0, 0, friendn.width, friendn.height), new Vector2(0.5f, 0.5f));
		enemies_btn.imageButtonNormal = Sprite.Create (enemiesn, new Rect (0, 0, enemiesh.width, enemiesh.height), new Vector2(0.5f, 0.5f));
		enemies_btn.imageButtonHover = Sprite.Create (enemiesh, new Rect (0, 0, enemiesh.width, enemiesh.height), new Vector2(0.5f, 0.5f));
		weapon_btn.imageButtonNormal = Sprite.Create (weaponn, new Rect (0, 0, weaponn.width, weaponn.height), new Vector2(0.5f, 0.5f));
		weapon_btn.imageButtonHover = Sprite.Create (weaponh, new Rect (0, 0, weaponh.width, weaponh.height), new Vector2(0.5f, 0.5f));

		// The renderers are set by hand so each button shows its freshly created normal sprite
		// right away.
		back_btn.spriteRenderer.sprite = back_btn.imageButtonNormal;
		friends_btn.spriteRenderer.sprite = friends_btn.imageButtonNormal;
		enemies_btn.spriteRenderer.sprite = enemies_btn.imageButtonNormal;
		weapon_btn.spriteRenderer.sprite = weapon_btn.imageButtonNormal;
	}

	private void AddEventToButtons() {
		back_btn.OnClick += new Button.OnClickEvent(BackButtonPressed);
		friends_btn.OnClick += new Button.OnClickEvent(FriendsPressed);
		enemies_btn.OnClick += new Button.OnClickEvent(EnemiesPressed);
		weapon_btn.OnClick += new Button.OnClickEvent(WeaponPressed);
	}

	private void FriendsPressed() {
		LoadPage(friends_btn, friendsPage);
	}

	private void EnemiesPressed() {
		LoadPage(enemies_btn, enemyPage);
	}

	private void WeaponPressed() {
		LoadPage(weapon_btn, weaponPage);
	}

	/// <summary>
	/// Back names no page; FirstMenuController decides which page counts as previous.
	/// </summary>
	private void BackButtonPressed() {
		FirstMenuController.INSTANCE.LoadPrevPage ();
	}

	private void LoadPage(Button button, Transform page) {
		FirstMenuController.INSTANCE.LoadPage (page);
	}
}
