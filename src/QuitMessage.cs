/*
 * Draws an exit box with immediate-mode GUI while showMessage is set; ShowQuitMessage opens it, No
 * closes it, and INSTANCE returns whichever copy woke last.
 */
using UnityEngine;

/// <summary>
/// The exit question: yes quits the game, no closes the question.
/// </summary>
public class QuitMessage : MonoBehaviour
{
	private static QuitMessage _main;
	private bool showMessage;

	public static QuitMessage INSTANCE
	{
		get { return _main; }
	}

	void Awake()
	{
		_main = this;
	}

	public void ShowQuitMessage()
	{
		showMessage = true;
	}

	void OnGUI()
	{
		if (showMessage)
		{
			GUI.depth = 0;
			// The box is centred by subtracting half its size: on a 1280 by 720 screen it starts
			// at 490, 300.
			GUI.BeginGroup(new Rect(Screen.width / 2 - 150, Screen.height / 2 - 60, 300, 120));
			GUI.Box(new Rect(0, 0, 300, 120), "Exit the game?");
			if (GUI.Button(new Rect(40, 60, 100, 30), "Yes"))
			{
				Application.Quit();
			}
			if (GUI.Button(new Rect(160, 60, 100, 30), "No"))
			{
				showMessage = false;
			}
			GUI.EndGroup();
		}
	}
}
