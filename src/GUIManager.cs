/*
 * Draws the in-level score and countdown with immediate-mode GUI. StartTimer sets the time and
 * starts the countdown; Update then lowers it each frame, rebuilds the shown text, turns the timer
 * red and blinking under 20 seconds, and calls LevelManager.TimeFinished once it runs out. AddTime
 * extends the countdown by a distance-based bonus and shows the added seconds below the timer for
 * a moment.
 */
using UnityEngine;
using System.Collections;

public class GUIManager : MonoBehaviour {

	/// <summary>
	/// Bonus seconds that AddTime adds: 3 for Normal, 5 for Far and 10 for VeryFar distance.
	/// </summary>
	private const float TIME_ADD_TWOX = 3f;
	private const float TIME_ADD_THREEX = 5f;
	private const float TIME_ADD_FOURX = 10f;
	
	private bool timerIsVisible = true;
	private float timer;
	
	private string scoreText;
	private string  timerTextString;
	private string  addedTimeTextString;
	
	private bool startTimerFlag;
	private bool isTimeAdded;
	private bool isBlinkerLoop;
	
	
	private GUIStyle timerGUIStyle;
	private GUIStyle scoreGUIStyle;
	private GUIStyle addedtimeGUIStyle;
	
	private static GUIManager _main;
	public static GUIManager INSTANCE {
		get {
			return _main;
		}
	}

	void Awake(){		
		_main = this;
	}

	void Start () {
		setTimerStyle();
	}
	
	void Update () {
		if(startTimerFlag){
			GetDecrementTimer();
		}
	}
	
	void OnGUI () {
		GUI.depth = 0;
		
		//Score
		GUI.Box(new Rect(50, 20, 100,20), scoreText + " : " + Stats.getScore().ToString(), scoreGUIStyle);
		
		if(startTimerFlag){
			if(timerIsVisible) {
				GUI.Box(new Rect(Screen.width / 2 - 50, 20, 100,20), timerTextString, timerGUIStyle);
			}
			
			if(isTimeAdded){
				GUI.Label(new Rect(Screen.width / 2 - 50, 42, 100, 20), addedTimeTextString, addedtimeGUIStyle);
			}
		}
	}
	
	void GetDecrementTimer(){
		timer -= Time.deltaTime;

		// Clamping to zero and clearing the flag stops further ticks, so TimeFinished is called
		// once per StartTimer.
		if(timer < 0.0f){
			timer = 0;
			startTimerFlag = false;			
			LevelManager.INSTANCE.TimeFinished();
		}
				
		if(timer < 20 && timer > 0){
			// StartCoroutine runs Blicker up to its first wait at once, so isBlinkerLoop is
			// already true on the next frame and a second blinker is not started.
			if(!isBlinkerLoop)
			{
			setRedTimerStyle();
			StartCoroutine(Blicker());
			}
		} else {
			// Reached above 20 seconds, after AddTime lifts the timer, or at zero: the blinker's
			// loop ends after its next wait and the colour returns to yellow.
			timerIsVisible = true;
			if(isBlinkerLoop)
			{
				SetYellowTimerStyle();
				isBlinkerLoop = false;
			}
		}
		
		// For 75.37 seconds left this gives 15 seconds, 1 minute and a hundredths part near 37,
		// shown as 01:15:037.
		int seconds = Mathf.FloorToInt(timer % 60);
		int minute = Mathf.FloorToInt(timer / 60);
        float milliseconds = (timer*100) % 100;
        timerTextString = string.Format("{0:00}:{1:00}:{2:000}", minute, seconds, milliseconds); 
                 		
	}
	
	public void StartTimer(float lengthTime){
		timer = lengthTime;
		startTimerFlag = true;
	}
	
	void setTimerStyle(){
		timerGUIStyle = new GUIStyle();
		timerGUIStyle.fontSize  = 30;
		timerGUIStyle.font = FontAssets.INSTANCE.getExtenderFont();
		timerGUIStyle.fontStyle = FontStyle.Bold;
		timerGUIStyle.alignment = TextAnchor.MiddleCenter;
		GUIStyleState yellowState = new GUIStyleState();
        yellowState.textColor = Color.yellow;
        timerGUIStyle.normal = yellowState;

		//ScoreStyle
		scoreGUIStyle = new GUIStyle();
		scoreGUIStyle.fontSize = 30;
		scoreGUIStyle.font = FontAssets.INSTANCE.getExtenderFont();
		scoreGUIStyle.fontStyle = FontStyle.Bold;
		scoreGUIStyle.alignment = TextAnchor.MiddleLeft;
		yellowState.textColor = Color.yellow;
        scoreGUIStyle.normal = yellowState;
		
		//AddedTimeStyle
		addedtimeGUIStyle = new GUIStyle();
		addedtimeGUIStyle.font = FontAssets.INSTANCE.getBeirutFont();
		addedtimeGUIStyle.fontSize  = 20;
		addedtimeGUIStyle.fontStyle = FontStyle.Bold;
		addedtimeGUIStyle.alignment = TextAnchor.MiddleCenter;
		
        GUIStyleState greenState = new GUIStyleState();
        greenState.textColor = Color.green;
        addedtimeGUIStyle.normal = greenState;
		
		
		// The score label text is read once at Start, so a later language change does not alter it
		// until Start runs again.
		scoreText = LanguageController.INSTANCE.languageManager.GetTextValue ("Text.score");
	}
	
	void setRedTimerStyle(){
		GUIStyleState redState = new GUIStyleState();
		redState.textColor = Color.red;
		timerGUIStyle.normal = redState;
	}
	
	void SetYellowTimerStyle(){
		GUIStyleState yellowState = new GUIStyleState();
		yellowState.textColor = Color.yellow;
		timerGUIStyle.normal = yellowState;
	}
	
	 
	
	public void AddTime(HumanDistanceType distanceType){
		// Near, or any other value, falls through the switch and adds nothing.
		switch (distanceType) {
			case HumanDistanceType.Normal:
					timer += TIME_ADD_TWOX;
					StartCoroutine(ReadyGuiText(TIME_ADD_TWOX));
				break;
			case HumanDistanceType.Far:
					timer += TIME_ADD_THREEX;
					StartCoroutine(ReadyGuiText(TIME_ADD_THREEX));
				break;
			case HumanDistanceType.VeryFar:
				timer += TIME_ADD_FOURX;
				StartCoroutine(ReadyGuiText(TIME_ADD_FOURX));
				break;
		}
	}
	
	IEnumerator ReadyGuiText(float timeAdded)
	{
			addedTimeTextString =  "+ " + timeAdded+" "+LanguageController.INSTANCE.languageManager.GetTextValue ("Text.seconds");
			isTimeAdded = true;
			// The added-seconds label stays for 1.5 seconds after each bonus.
			yield return new WaitForSeconds(1.5f);
			isTimeAdded = false;
	}
	
	IEnumerator Blicker()
	{
		isBlinkerLoop = true;
		while(isBlinkerLoop){
			yield return new WaitForSeconds(.3f);
			timerIsVisible = !timerIsVisible;
		}
	}
}
