/*
 * Optionally wipes all PlayerPrefs, then loads the FirstMenu scene after a 0.01-second delay.
 */
using UnityEngine;

public class LoadFirstMenu : MonoBehaviour {

	public bool deleteAllPrefs;
	// Use this for initialization
	void Start () {
		if (deleteAllPrefs) {
			PlayerPrefs.DeleteAll ();
		}
		Invoke("LoadFirstMenuScene", 0.01f);
	}
	

	void LoadFirstMenuScene()
	{
		LoadingManager.LoadLevel("FirstMenu",true);
	}
}
