using UnityEngine;

/// <summary>
/// The live instance of T: the one in the scene, or one made on first use on a GameObject named
/// after T and kept across scene loads.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T _instance;

	public static T INSTANCE
	{
		get
		{
			if (_instance == null)
			{
				_instance = (T)FindObjectOfType(typeof(T));
				if (_instance == null)
				{
					GameObject singleton = new GameObject(typeof(T).Name);
					_instance = singleton.AddComponent<T>();
					DontDestroyOnLoad(singleton);
				}
			}
			return _instance;
		}
	}
}
