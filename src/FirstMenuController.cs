/*
 * Drives the start menu: it shows one page at a time, keeps earlier pages on a stack so a back
 * action can return to them, and places the selected player's name and summed score beside a
 * tablet sprite. Start opens the first page and then checks the profile, either asking for a name
 * through a ProfileMessage, selecting the first player, or filling the stats. Pages reach it
 * through the static INSTANCE, which Awake sets, so it must have woken before any page calls
 * LoadPage or LoadPrevPage.
 */
using UnityEngine;

public class FirstMenuController : MonoBehaviour
{
	private static FirstMenuController _main;
	public Transform firstPage;
	/// <summary>
	/// Holds previously shown pages, newest on top; LoadPage pushes onto it and LoadPrevPage pops
	/// from it.
	/// </summary>
	private System.Collections.Stack pageLoadedStack = new System.Collections.Stack();
	public GUIText ScoreGuiText;
	public GUIText usernameGuiText;		
	public SpriteRenderer tablet;
	
	Transform currentPage;

	ProfileMessage messageBox;

	public static FirstMenuController INSTANCE {
		get {
			return _main;
		}
	}
	
	void Awake ()
	{
		_main = this;
	}
	
	void  Start ()
	{
		Screen.showCursor = true;
		Debug.Log("isInternetAvailable: " + InternetChecker.INSTANCE.isInternetAvailable);	
		LoadPage(firstPage);
		CheckProfilePlayer();
	}

	void CheckProfilePlayer()
	{
			if(!ProfileManager.INSTANCE.IsProfileCreated())
			{
					// The message component is added and subscribed once, so repeated checks reuse
					// it instead of stacking handlers.
					if(messageBox == null) 
					{
						messageBox = gameObject.AddComponent<ProfileMessage>();
						messageBox.message = LanguageController.INSTANCE.languageManager.GetTextValue ("Text.inputYourName");
						messageBox.OnClick += new ProfileMessage.OnClickEvent(CreateProfileOnClick);
					}

					messageBox.showMessage = true;
			}
			else 
			if(ProfileManager.INSTANCE.GetSelectedPlayer() == null)
			{
					// When a profile exists but none is selected, the first player is selected, and
					// selecting fills the stats captions.
					ProfileManager.INSTANCE.SetFirstPlayerAsSelected();
			}
			else
			{
				SetStatsPlayer();
			}
	}

	
	void CreateProfileOnClick(string playerName)
	{
			// A name that fails IsUserNamePerfect leaves the box open so the player can try again.
			if(ProfileManager.INSTANCE.IsUserNamePerfect(playerName))
			{
				messageBox.showMessage = false;
				ProfileManager.INSTANCE.AddPlayer(playerName);
			}
	}

	public void LoadPage(Transform page)
	{
		// The first call has no current page, so nothing is pushed; later calls hide and disable
		// the old page before showing the new one.
		if (currentPage != null) {
			pageLoadedStack.Push(currentPage);
			currentPage.gameObject.SetActive (false);
			DisableAllComponents (currentPage.gameObject);
		}

		currentPage = page;
		currentPage.gameObject.SetActive (true);
		EnableAllComponents (currentPage.gameObject);
	}
	
	public void LoadPrevPage()
	{
		if (currentPage != null) {
			currentPage.gameObject.SetActive (false);
			DisableAllComponents (currentPage.gameObject);
		}
		
		// With an empty stack only the hiding step above runs.
		if (pageLoadedStack.Count > 0) {
			Transform page = (Transform)pageLoadedStack.Pop ();
			currentPage = page;
			currentPage.gameObject.SetActive (true); 
			EnableAllComponents (currentPage.gameObject);
		}
	}
	
	void DisableAllComponents(GameObject page)
	{
		// GetComponents reads the page root alone, so scripts on child objects keep their enabled
		// state.
		MonoBehaviour[] allComps = page.GetComponents<MonoBehaviour>(); 
		foreach(MonoBehaviour comp in allComps)
		{
			comp.enabled = false;  
		} 
	}
	
	void EnableAllComponents(GameObject page)
	{
		MonoBehaviour[] allComps = page.GetComponents<MonoBehaviour>(); 
		foreach(MonoBehaviour comp in allComps)
		{
			comp.enabled = true;  
		} 
	}

	public void SetStatsPlayer()
	{	
			//  Check userName in tablet
			if(ProfileManager.INSTANCE.IsProfileCreated())
			{
			// The offsets are texture pixel sizes added to the tablet's screen position, which is
			// then turned into the GUIText's viewport position.
			float tableSpriteHeight = tablet.sprite.texture.height / 1.7f;
			// The width is halved by integer division before the float conversion: a 512 by 340
			// texture gives 256 and 200, putting the name 128 pixels right of the tablet centre
			// and the score 896 pixels left of it, both 200 pixels above.
			float tableSpriteWidth = tablet.sprite.texture.width  / 2;

			Vector3 tabletPos = Camera.main.WorldToScreenPoint(tablet.transform.position);
			Vector3 pos = new Vector3(tabletPos.x + (tableSpriteWidth / 2f), tabletPos.y + tableSpriteHeight, tabletPos.z);	
			usernameGuiText.transform.position = Camera.main.ScreenToViewportPoint(pos);
			usernameGuiText.enabled = true;
			
			pos = new Vector3(tabletPos.x - (tableSpriteWidth * 3.5f), tabletPos.y + tableSpriteHeight, tabletPos.z);	
			ScoreGuiText.transform.position = Camera.main.ScreenToViewportPoint(pos);
			ScoreGuiText.enabled = true;
			
			SetCaptions();
		}


		else
		{
			ScoreGuiText.enabled = false;
			usernameGuiText.enabled = false;
		}

	}
	
	public void SetCaptions()
	{

		// The selected player is read without a null check, so one must exist before this runs.
		string playerName = ProfileManager.INSTANCE.GetSelectedPlayer().name;
	
		usernameGuiText.font = FontAssets.INSTANCE.getExtenderFont();
		usernameGuiText.text = playerName + " : " + LanguageController.INSTANCE.languageManager.GetTextValue("Text.playername");
		
		ScoreGuiText.text = HighScoreManager.INSTANCE.GetSumLevelsScore() + " : " + LanguageController.INSTANCE.languageManager.GetTextValue("Text.sumscore");
		
		ScoreGuiText.font = FontAssets.INSTANCE.getExtenderFont();
	}

}
