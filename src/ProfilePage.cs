/*
 * Lists saved players as toggles and lets the user pick one, add a new one or delete the selected
 * one, all through ProfileManager. Each enable refreshes the button textures and reloads the
 * player list, count and selection. GetInfoProfile runs again after every add or delete, so OnGUI
 * always draws current data. A name-entry ProfileMessage is created on first need and reused, and
 * its callback adds a player only when the name passes ProfileManager's check.
 */
using UnityEngine;
using System.Collections.Generic;

public class ProfilePage : MonoBehaviour {

	public Button back_btn;
	public Button newUser_btn;
	public Button delete_btn;

	private List<Player> playersList;
	private Player selectedPlayer;
	private int playersCount;

	private ProfileMessage messageBox;

	/// <summary>
	/// Handlers are attached once here, while OnEnable may run many times.
	/// </summary>
	void Start () {
		AddEventToButtons();
	}

	void OnEnable() {
		SetButtonLocalize ();
		DeselectAllButtons();
		GetInfoProfile();
	}

	private void SetButtonLocalize() {
		Texture2D backn = Singleton<LanguageController>.INSTANCE.languageManager.GetTexture ("Button.back_n") as Texture2D;
		Texture2D backh = Singleton<LanguageController>.INSTANCE.languageManager.GetTexture ("Button.back_h") as Texture2D;

		Texture2D addn = Singleton<LanguageController>.INSTANCE.languageManager.GetTexture ("Button.add_n") as Texture2D;
		Texture2D addh = Singleton<LanguageController>.INSTANCE.languageManager.GetTexture ("Button.add_h") as Texture2D;
		Texture2D deleten = Singleton<LanguageController>.INSTANCE.languageManager.GetTexture ("Button.delete_n") as Texture2D;
		Texture2D deleteh = Singleton<LanguageController>.INSTANCE.languageManager.GetTexture ("Button.delete_h") as Texture2D;

		back_btn.imageButtonNormal =  Sprite.Create (backn, new Rect (0, 0, backn.width, backn.height), new Vector2(0.5f, 0.5f));
		back_btn.imageButtonHover =  Sprite.Create (backh, new Rect (0, 0, backn.width, backn.height), new Vector2(0.5f, 0.5f));

		newUser_btn.imageButtonNormal = Sprite.Create (addn, new Rect (0, 0, addn.width, addn.height), new Vector2(0.5f, 0.5f));
		newUser_btn.imageButtonHover = Sprite.Create (addh, new Rect (0, 0, addh.width, addh.height), new Vector2(0.5f, 0.5f));

		delete_btn.imageButtonNormal = Sprite.Create (deleten, new Rect (0, 0, deleten.width, deleten.height), new Vector2(0.5f, 0.5f));
		delete_btn.imageButtonHover = Sprite.Create (deleteh, new Rect (0, 0, deleteh.width, deleteh.height), new Vector2(0.5f, 0.5f));

		back_btn.spriteRenderer.sprite = back_btn.imageButtonNormal;
		newUser_btn.spriteRenderer.sprite = newUser_btn.imageButtonNormal;
		delete_btn.spriteRenderer.sprite = delete_btn.imageButtonNormal;
	}

	private void GetInfoProfile() {
		playersList = Singleton<ProfileManager>.INSTANCE.GetAllPlayers ();
		playersCount = playersList.Count;
		selectedPlayer = Singleton<ProfileManager>.INSTANCE.GetSelectedPlayer ();
		// With no players, the name prompt opens at once.
		if (playersCount == 0) {
			ShowCreateProfileMessage();
		}

		// At six players, the add button's collider is turned off to stop further clicks, and it
		// is turned back on when the count drops.
		if (playersCount == ProfileManager.MAX_PLAYERS) {
			newUser_btn.enableCollider = false;
		} else {
			newUser_btn.enableCollider = true;
		}
	}

	private void AddEventToButtons() {
		back_btn.OnClick += new Button.OnClickEvent(BackButtonPressed);
		newUser_btn.OnClick += new Button.OnClickEvent(NewUserButtonPressed);
		delete_btn.OnClick += new Button.OnClickEvent(DeleteButtonPressed);
	}

	public void BackButtonPressed() {
		FirstMenuController.INSTANCE.LoadPrevPage ();
	}

	public void NewUserButtonPressed() {
		// The prompt opens only if ProfileManager reports a free slot; otherwise the click does
		// nothing.
		if(Singleton<ProfileManager>.INSTANCE.IsEmptyNewPlace()) {
			ShowCreateProfileMessage();
		}
	}

	public void DeleteButtonPressed() {
		// The list is reloaded right after deletion, so the count and selection reflect the
		// manager's new state before the empty check below.
		Singleton<ProfileManager>.INSTANCE.DeletePlayer (selectedPlayer);
		GetInfoProfile ();

		if (playersCount == 0) {
			ShowCreateProfileMessage();
		}
	} 

	private void ShowCreateProfileMessage() {
		// The component and its callback are created once; without this guard, each call would add
		// another ProfileMessage and another subscription.
		if (messageBox == null) {
			messageBox = gameObject.AddComponent<ProfileMessage>();
			messageBox.message = Singleton<LanguageController>.INSTANCE.languageManager.GetTextValue("Text.inputYourName");
			messageBox.OnClick += new ProfileMessage.OnClickEvent(CreateProfileOnClick);
		}
		messageBox.showMessage = true;
	}

	private void CreateProfileOnClick(string playerName) {
		// A rejected name leaves the prompt open so another name can be entered.
		if (Singleton<ProfileManager>.INSTANCE.IsUserNamePerfect (playerName)) {
			messageBox.showMessage = false;
			Singleton<ProfileManager>.INSTANCE.AddPlayer(playerName);
			GetInfoProfile();
		}
	}

	private void DeselectAllButtons() {
		back_btn.deselectedButton ();
		newUser_btn.deselectedButton ();
		delete_btn.deselectedButton ();
	}

	private void ChangePlayer(Player player) {
		selectedPlayer = player;
		Singleton<ProfileManager>.INSTANCE.SetSelectedPlayer (selectedPlayer);
	}

	void OnGUI() {
		if (playersCount > 0) {
			// The group grows by 100 pixels per player while rows are 35 pixels apart. With 3
			// players the group is 300 high and the rows sit at 0, 35 and 70.
			GUI.BeginGroup(new Rect(Screen.width/2 - 450, Screen.height/2 - 75, 400, playersCount*100));
			for(int i = 0; i < playersCount; i++) {

				Player player = playersList[i];
				// GUI.Toggle returns true while a row is on, so ChangePlayer runs every frame for
				// the selected player, and a click that turns another row on moves the selection
				// there. Rows are matched by name, so players with equal names show as selected
				// together.
				if (GUI.Toggle(new Rect(0, i*35, 200, 30), selectedPlayer.name.Equals(player.name), player.name)) {
					ChangePlayer(player);
				}
			}
			GUI.EndGroup();
		}
	}
}
