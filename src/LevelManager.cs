/*
 * Starts a level's gameplay on request and ends it when time runs out, exposing the most recently
 * awakened instance through INSTANCE.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour {
	public CloudManager cloudManager;
	public EnemyFactory enemyFactory;
    public float levelTime;
	private static LevelManager _main;
    public Transform levelParent;
    public PauseMenu pauseMenu;

	public static LevelManager INSTANCE 
	{
		get { return _main;}
	}
	
	void Awake()
	{
		_main=this;
	}

	void Start()
	{
		// Clears the Stats that StatsPage later reads.
		Stats.resetStats ();
	}

	public void StartGame() {
		levelParent.gameObject.SetActive (true);
		cloudManager.InitialCreateClouds();
		// Both coroutines run on this component, so StopAllCoroutines in TimeFinished halts clouds
		// and spawning together.
		StartCoroutine (cloudManager.ManageClouds ());
		StartCoroutine( enemyFactory.SpawnHumanOperation());
		CreatePauseMenu();
		Screen.showCursor = false;
		EnableFireController();
		GUIManager.INSTANCE.StartTimer (levelTime);
	}

    public void TimeFinished() {
		StopAllCoroutines ();
		LoadingManager.LoadLevel ("Stats",true);
	}

	void EnableFireController() {
		FireController fireController= GetComponent<FireController> ();	
		if (fireController != null ) {
			fireController.enabled= true;
		}
	}

	void CreatePauseMenu() {
		Instantiate (pauseMenu);
	}
}
