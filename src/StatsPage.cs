/*
 * Shows the end-of-level results screen through OnGUI: a scaled tablet with stars, stat labels,
 * and menu, replay and next-level buttons. Start saves the run's score, uploads the new total and
 * fetches the rank when online. Its steps must run in order: screen size before layout, and the
 * language manager before the localized textures and the ranking fallback. Saving the record also
 * comes before the unlock check, so the score just earned counts toward opening the next level.
 */
using UnityEngine;

public class StatsPage : MonoBehaviour {
	private const float GUI_TEXT_WIDTH = 200;
	private const float GUI_TEXT_HEIGHT = 20;
	public Texture tablet;
	private Texture2D replay_btn_n;
	private Texture2D menu_btn_n;
	private Texture2D nextLevel_btn_n;
	public Texture2D onStarsGuiTexture;
	public Texture2D offStarsGuiTexture;
	private Rect rTablet;
	private int screenHeight;
	private int screenWidth;
	private Vector2 guiPosition;
	private GUIStyle textGuiStyle;
	private bool nextLevelUnlocked;
	private Level allLevel;
	private string playerRanking;
	private SmartLocalization.LanguageManager languageManager;
	private bool isInternetConnection;

	void Start ()
	{
		Screen.showCursor = true;
		
		screenHeight=Screen.height;
		screenWidth= Screen.width;
		
		rTablet = calculateScalePosition(tablet.width,tablet.height);
		
		// The 200-pixel text column is centred on the tablet and starts a third of the way down
		// it; stars, labels and buttons are all placed relative to this point.
		guiPosition.x=rTablet.x + (rTablet.width/2 - GUI_TEXT_WIDTH/2);
		guiPosition.y=rTablet.y+(rTablet.height/3);
		
		languageManager= LanguageController.INSTANCE.GetLanguageManager();
		SetButtonLocalize();
		SetNewRecord();
		setGuiStyle();
		GetPlayerRanking();
		nextLevelUnlocked= checkNextLevelUnlocked();
	}

	void SetButtonLocalize() {
		replay_btn_n = languageManager.GetTexture("Button.replay_n") as Texture2D;
		menu_btn_n = languageManager.GetTexture("Button.menu_n") as Texture2D;
		nextLevel_btn_n = languageManager.GetTexture("Button.nextLevel_n") as Texture2D;
	}
	
	void SetNewRecord() {
		// Totals are compared before and after saving, so the upload happens only when this run
		// raised a level's best, and it sends the new sum rather than the level score.
		int oldScore = HighScoreManager.INSTANCE.GetSumLevelsScore();
		HighScoreManager.INSTANCE.SaveNewScore(Stats.getScore(), GameManager.INSTANCE.currentLevelName );
		int newScore= HighScoreManager.INSTANCE.GetSumLevelsScore();
		if(newScore> oldScore) {
			if(InternetChecker.INSTANCE.isInternetAvailable) {
				string playerName= ProfileManager.INSTANCE.GetSelectedPlayer().name;
				string uniqeId= ProfileManager.INSTANCE.GetSelectedPlayer().uniqeId;
				WebServiceManager.INSTANCE.UpdateScore(playerName, uniqeId, newScore);
			}
		}
	}
	
	void GetPlayerRanking() {
		if(InternetChecker.INSTANCE.isInternetAvailable) {
			string playerName= ProfileManager.INSTANCE.GetSelectedPlayer().name;
			string uniqeId= ProfileManager.INSTANCE.GetSelectedPlayer().uniqeId;
			playerRanking= WebServiceManager.INSTANCE.GetMyRank(playerName, uniqeId);
		}
		// When offline, or when the service returns null, the rank shows the localized unknown
		// text.
		if(playerRanking== null) {
			playerRanking= languageManager.GetTextValue("Text.unknown");
		}
	}
	
	private void setGuiStyle()
	{
		textGuiStyle = new GUIStyle();
		textGuiStyle.fontSize = 20;
		textGuiStyle.font= FontAssets.INSTANCE.getBeirutFont();
		textGuiStyle.alignment = TextAnchor.MiddleCenter;
		GUIStyleState styleState = new GUIStyleState();
		styleState.textColor = Color.yellow;
		textGuiStyle.normal = styleState;
	}

	void ReplayButtonPressed() {
		// Disabling the component first stops OnGUI from drawing or taking clicks while the scene
		// loads.
		this.enabled = false;
		LoadingManager.LoadLevel(GameManager.INSTANCE.currentLevelName,false);
	}

	void MenuButtonPressed() {
		this.enabled = false;
		LoadingManager.LoadLevel("FirstMenu", true);
	}

	void OnGUI()
	{
		GUI.DrawTexture(rTablet, tablet);

		int stars= GetPlayerStars();
		// Three slots are drawn and as many of them are filled as GetPlayerStars returned; for 2
		// stars, slots 0 and 1 use the on texture and slot 2 the off one.
		for(int i=0;i<3;i++) {
			if(stars>0) {
				GUI.DrawTexture(new Rect(guiPosition.x + i * onStarsGuiTexture.width,guiPosition.y- offStarsGuiTexture.height*2, onStarsGuiTexture.width, onStarsGuiTexture.height), onStarsGuiTexture);
				stars--;
			}
			else {
				GUI.DrawTexture(new Rect(guiPosition.x + i * offStarsGuiTexture.width,guiPosition.y - offStarsGuiTexture.height*2, offStarsGuiTexture.width, offStarsGuiTexture.height), offStarsGuiTexture);
			}
		}
		GUI.Label(new Rect(guiPosition.x,guiPosition.y , GUI_TEXT_WIDTH, GUI_TEXT_HEIGHT), languageManager.GetTextValue("Text.Killedenemies")+ " : "+Stats.getNumEnemyShoted(),textGuiStyle);
		GUI.Label(new Rect(guiPosition.x,guiPosition.y+30, GUI_TEXT_WIDTH, GUI_TEXT_HEIGHT), languageManager.GetTextValue("Text.Survivingenemies")+ " : "+Stats.getNumEnemyLived() ,textGuiStyle);
		GUI.Label(new Rect(guiPosition.x,guiPosition.y+60, GUI_TEXT_WIDTH, GUI_TEXT_HEIGHT), languageManager.GetTextValue("Text.Civilianskilled")+ " : "+Stats.getNumCivilianShoted(),textGuiStyle);
		// P1 formats the accuracy fraction as a percentage with one decimal, so 0.853 shows as
		// 85.3 %.
		GUI.Label(new Rect(guiPosition.x,guiPosition.y+90, GUI_TEXT_WIDTH, GUI_TEXT_HEIGHT), languageManager.GetTextValue("Text.accuracy")+" : " + Stats.getAccuracy().ToString("P1"),textGuiStyle);
		GUI.Label(new Rect(guiPosition.x,guiPosition.y+120, GUI_TEXT_WIDTH, GUI_TEXT_HEIGHT), languageManager.GetTextValue("Text.score")+" : " + Stats.getScore(),textGuiStyle);
		GUI.Label(new Rect(guiPosition.x,guiPosition.y+150, GUI_TEXT_WIDTH, GUI_TEXT_HEIGHT), languageManager.GetTextValue("Text.bestlevelScore")+" : " + HighScoreManager.INSTANCE.GetScoreByLevel(GameManager.INSTANCE.currentLevelName),textGuiStyle);
		GUI.Label(new Rect(guiPosition.x,guiPosition.y+180, GUI_TEXT_WIDTH, GUI_TEXT_HEIGHT), languageManager.GetTextValue("Text.sumscore")+" : " + HighScoreManager.INSTANCE.GetSumLevelsScore(),textGuiStyle);
		GUI.Label(new Rect(guiPosition.x,guiPosition.y+210, GUI_TEXT_WIDTH, GUI_TEXT_HEIGHT), languageManager.GetTextValue("Text.ranking")+" : " + playerRanking,textGuiStyle);
		if(!nextLevelUnlocked) {
			int requirementNextLevel= GetRequirementNextLevel();
			// GetRequirementNextLevel gives 0 after the last level, where NextLevelUnlocked is
			// also false, so this check is what keeps the target line hidden there.
			if(requirementNextLevel!=0) {
				GUI.Label(new Rect(guiPosition.x,guiPosition.y+240, GUI_TEXT_WIDTH, GUI_TEXT_HEIGHT), languageManager.GetTextValue("Text.NeededScoreNextLevel")+" : " + requirementNextLevel,textGuiStyle);
			}
		}
		// Buttons are scaled to 1/1.7 of their width and 1/1.5 of their height and sit 300 pixels
		// below the column, the menu 160 pixels to the left and next-level 170 to the right.
		if (GUI.Button(new Rect(guiPosition.x-160f,guiPosition.y+300,menu_btn_n.width/1.7f,menu_btn_n.height/1.5f), menu_btn_n)) {
			MenuButtonPressed();
		}
		if (GUI.Button(new Rect(guiPosition.x,guiPosition.y+300,replay_btn_n.width/1.7f,replay_btn_n.height/1.5f), replay_btn_n)) {
			ReplayButtonPressed();
		}
		// This button exists only when a next level is unlocked, which requires one to exist, so
		// GetNextLevel in LoadNextLevel returns a level when it is clicked.
		if(nextLevelUnlocked) {
			if (GUI.Button(new Rect(guiPosition.x+170f,guiPosition.y+300,nextLevel_btn_n.width/1.7f,nextLevel_btn_n.height/1.5f), nextLevel_btn_n)) {
				LoadNextLevel();
			}
		}
	}

	void LoadNextLevel() {
		string currentLevel= GameManager.INSTANCE.currentLevelName;
		int currnetLevelIndex=GameManager.INSTANCE.getIndexLevel(currentLevel);
		Level nextLevel= GameManager.INSTANCE.GetNextLevel(currnetLevelIndex);
		this.enabled = false;
		LoadingManager.LoadLevel(nextLevel.name, false);
	}

	/// <summary>
	/// Fits the texture to the screen by comparing width/height ratios (1920x1080 gives 1.78). The
	/// result is centred horizontally, and its top edge is always 0.
	/// </summary>
	Rect calculateScalePosition(int textureWidth, int textureHeight)
	{
		int faceHeight;
		int faceWidth;
		
		float screenRatio = (float)screenWidth/ screenHeight;
		float textureRatio = (float)textureWidth / textureHeight;
		
		if(textureRatio <= screenRatio)
		{
			faceHeight=screenHeight;
			// Example: a 1024x768 texture (1.33) on a 1920x1080 screen keeps height 1080 and gets
			// width (int)(1080*1.333)=1440, so x = 960-720 = 240; a 2000x800 texture (2.5) takes
			// width 1920 and height 768 instead.
			faceWidth = (int)(screenHeight * textureRatio);		
		}
		else
		{
			faceWidth = screenWidth;
			faceHeight = (int)(faceWidth/textureRatio);
		}
		// Both halves use integer division, so odd widths drop half a pixel each.
		float x = screenWidth /2 - faceWidth /2;
		return new Rect(x,0,faceWidth,faceHeight);		
	
	}

	bool checkNextLevelUnlocked() {
		string currentLevel= GameManager.INSTANCE.currentLevelName;
		int currnetLevelIndex = GameManager.INSTANCE.getIndexLevel (currentLevel);
		return GameManager.INSTANCE.NextLevelUnlocked (currnetLevelIndex);
	}

	int GetRequirementNextLevel() {
		string currentLevel= GameManager.INSTANCE.currentLevelName;
		int currnetLevelIndex = GameManager.INSTANCE.getIndexLevel (currentLevel);
		Level nextLevel= GameManager.INSTANCE.GetNextLevel(currnetLevelIndex);
		if(nextLevel!=null) {
			return nextLevel.minRequiredScore;
		}
		return 0;		
	}

	int GetPlayerStars() {
		double accuracy = Stats.getAccuracy() * 100;
		double killPercentage = Stats.GetEnemyKilledPercentage();
		int civilianKilled = Stats.getNumCivilianShoted();
		// Each tier needs all three conditions. Example: accuracy 0.85 becomes 85, so with a kill
		// percentage of 45 and one civilian the first test fails and the second gives 2 stars.
		if (civilianKilled <= 0 && accuracy >= 90 && killPercentage >= 50) {
			return 3;
		}
		if (civilianKilled <= 2 && accuracy >= 80 && killPercentage >= 40) {
			return 2;
		}
		if (civilianKilled <= 5 && accuracy >= 50 && killPercentage >= 20) {
			return 1;
		}
		return 0;
	}
}
