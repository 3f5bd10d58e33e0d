using UnityEngine;

public class UISceneActivate : MonoBehaviour {
	public Transform uiParent;
	/// <summary>
	/// Null until an instance wakes; the last one to wake wins.
	/// </summary>
	private static UISceneActivate _main;
	
	public static UISceneActivate INSTANCE 
	{
		get { return _main;}
	}
	
	void Awake()
	{
		_main=this;
	}
	
	public void Activate()
	{
		uiParent.gameObject.SetActive (true); 
	}
}
