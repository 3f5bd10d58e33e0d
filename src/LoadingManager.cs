using UnityEngine;
using System.Collections;

/// <summary>
/// Loads a scene behind LoadingDatabase's indicator, then switches the new scene's content on: the
/// UI of a menu or results scene, or the game of a playable level.
/// </summary>
public class LoadingManager : MonoBehaviour
{
	private string levelName;
	private bool isUIScene;

	public static void LoadLevel(string levelName, bool isUIScene)
	{
		GameObject loader = new GameObject("LoadingManager");
		DontDestroyOnLoad(loader);
		LoadingManager manager = loader.AddComponent<LoadingManager>();
		manager.levelName = levelName;
		manager.isUIScene = isUIScene;
		manager.StartCoroutine(manager.Load());
	}

	/// <summary>
	/// Resumes once the new scene has woken.
	/// </summary>
	private IEnumerator Load()
	{
		LoadingDatabase.INSTANCE.SetLoading(true);
		yield return Application.LoadLevelAsync(levelName);
		if (isUIScene)
		{
			UISceneActivate.INSTANCE.Activate();
		}
		else
		{
			GameManager.INSTANCE.currentLevelName = levelName;
			LevelManager.INSTANCE.StartGame();
		}
		LoadingDatabase.INSTANCE.SetLoading(false);
		Destroy(gameObject);
	}
}
