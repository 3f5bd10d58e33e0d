/*
 * Shows the online top-ten list and the selected player's rank. Each time the page is shown it
 * loads localized back and refresh textures, fetches the list from WebServiceManager when
 * InternetChecker reports a connection, and places a ranking caption beside the tablet sprite;
 * OnGUI then draws the list as a table every frame, or a no-internet message when no entries are
 * held. Back returns to the previous page through FirstMenuController.LoadPrevPage.
 */
using UnityEngine;

public class HighscorePage : MonoBehaviour
{
    public Button back_btn;
    public Button refresh_btn;
	/// <summary>
	/// Without a connection GetPlayersList leaves the previous result in place, so an earlier list
	/// keeps being drawn.
	/// </summary>
	public Account[] players;
    
	private GUIStyle textGUIStyle;

	public GUIText rankingGuiText;
	public SpriteRenderer tablet;
    
    void Start()
    {
        AddEventToButtons();
        setTextStyle();
    }
    
    void OnEnable()
    {
        SetButtonLocalize();
        DeselectAllButtons();
        GetPlayersList();
		ShowGUIRanking();
    }
    
    void SetButtonLocalize()
    {
        
        Texture2D back_btn_texN = LanguageController.INSTANCE.languageManager.GetTexture("Button.back_n") as Texture2D;
        Texture2D back_btn_texH = LanguageController.INSTANCE.languageManager.GetTexture("Button.back_h") as Texture2D;
		Texture2D refresh_btn_texN = LanguageController.INSTANCE.languageManager.GetTexture("Button.refresh_n") as Texture2D;
        Texture2D refresh_btn_texH = LanguageController.INSTANCE.languageManager.GetTexture("Button.refresh_h") as Texture2D;
        
        
        back_btn.imageButtonNormal = Sprite.Create(back_btn_texN, new Rect(0, 0, back_btn_texN.width, back_btn_texN.height), new Vector2(0.5f, 0.5f));
        back_btn.imageButtonHover = Sprite.Create(back_btn_texH, new Rect(0, 0, back_btn_texH.width, back_btn_texH.height), new Vector2(0.5f, 0.5f));
        
		refresh_btn.imageButtonHover = Sprite.Create(refresh_btn_texH, new Rect(0, 0, refresh_btn_texH.width, refresh_btn_texH.height), new Vector2(0.5f, 0.5f));
		refresh_btn.imageButtonNormal = Sprite.Create(refresh_btn_texN, new Rect(0, 0, refresh_btn_texN.width, refresh_btn_texN.height), new Vector2(0.5f, 0.5f));

        back_btn.spriteRenderer.sprite = back_btn.imageButtonNormal;
        refresh_btn.spriteRenderer.sprite = refresh_btn.imageButtonNormal;

    }
    
    void AddEventToButtons()
    {
        back_btn.OnClick += BackButtonPressed;
		refresh_btn.OnClick += RefreshButtonPressed;
    }
    
    void BackButtonPressed()
    {
       FirstMenuController.INSTANCE.LoadPrevPage();
    }

	void RefreshButtonPressed()
	{
		// Refresh fetches the list again but does not recompute the player's rank.
		GetPlayersList();
	}

	void GetPlayersList(){
		if(InternetChecker.INSTANCE.isInternetAvailable){
			players = WebServiceManager.INSTANCE.GetTopTen();
		}
	}
    
    void DeselectAllButtons()
    {
        back_btn.deselectedButton();
		refresh_btn.deselectedButton();
    }
	
	void setTextStyle(){
		textGUIStyle = new GUIStyle();
		textGUIStyle.fontSize  = 20;
		textGUIStyle.font = FontAssets.INSTANCE.getBeirutFont();
		textGUIStyle.fontStyle = FontStyle.Bold;
		textGUIStyle.alignment = TextAnchor.MiddleRight;

		GUIStyleState styleState = new GUIStyleState();
		styleState.textColor = Color.white;
		textGUIStyle.normal = styleState;
	}
	
	void OnGUI(){
		if(players != null && players.Length > 0){
		// For ten players the group is 550 wide and 26 * 10 * 2.5 = 650 tall, with a header row at
		// y 0 and entries at y 26 through 260.
		GUI.BeginGroup(new Rect(Screen.width/2-500, Screen.height/2-125, 550, 26*(players.Length) * 2.5f ));
			GUI.Label(new Rect(0, 0, 200, 30), LanguageController.INSTANCE.languageManager.GetTextValue("Text.score"), textGUIStyle);
			GUI.Label(new Rect(250, 0, 200, 30), LanguageController.INSTANCE.languageManager.GetTextValue("Text.playername"), textGUIStyle);
			// The loop counts from 1 so that i serves as both the row offset and the rank shown in
			// the third column as " -i".
			for(int i=1; i<= players.Length; i++){
				Account account = players[i-1];
				GUI.Label(new Rect(0, i*26, 200, 30), account.Score,  textGUIStyle);
				GUI.Label(new Rect(250, i*26, 200, 30), account.Name,  textGUIStyle);
				GUI.Label(new Rect(460, i*26, 40, 30), " -"+i,  textGUIStyle);
			}
		GUI.EndGroup();
		} else {
			// Reached whenever no entries are held, so an empty reply shows the same text as being
			// offline.
			GUI.Label(new Rect(Screen.width/2 - 300, Screen.height/2, 200, 20), LanguageController.INSTANCE.languageManager.GetTextValue("Text.noInternet"),  textGUIStyle);
		}
	}

	public void ShowGUIRanking()
	{
		// Without a profile the caption is not touched or enabled here.
		if(ProfileManager.INSTANCE.IsProfileCreated()){
			
			string playerName = ProfileManager.INSTANCE.GetSelectedPlayer().name;
			string playerUid = ProfileManager.INSTANCE.GetSelectedPlayer().uniqeId;
			
			// With a texture 370 pixels high and 512 wide, the caption sits 200 pixels above and
			// 896 pixels left of the tablet centre; the width halving is integer division.
			float tableSpriteHeight = tablet.sprite.texture.height / 1.85f;
			float tableSpriteWidth = tablet.sprite.texture.width  / 2;
			
			Vector3 tabletPos = Camera.main.WorldToScreenPoint(tablet.transform.position);
			Vector3 pos = new Vector3(tabletPos.x - (tableSpriteWidth * 3.5f), tabletPos.y + tableSpriteHeight, tabletPos.z);	
			rankingGuiText.transform.position = Camera.main.ScreenToViewportPoint(pos);
			
				string rank = null;
				if(InternetChecker.INSTANCE.isInternetAvailable){
					rank = WebServiceManager.INSTANCE.GetMyRank(playerName, playerUid);
				}
				
			// A null rank, from being offline or from the service, is shown as the localized
			// unknown text.
			if(rank == null) rank = LanguageController.INSTANCE.languageManager.GetTextValue ("Text.unknown");
			rankingGuiText.text = rank +" : " + LanguageController.INSTANCE.languageManager.GetTextValue("Text.ranking");
			rankingGuiText.enabled = true;
		}
		
	}
}
