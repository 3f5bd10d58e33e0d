using UnityEngine;

/// <summary>
/// The name prompt: while showMessage, the message, a text field for the name and an OK button
/// that raises OnClick with the typed name.
/// </summary>
public class ProfileMessage : MonoBehaviour
{
	public string message;
	public bool showMessage;

	public delegate void OnClickEvent(string playerName);
	public event OnClickEvent OnClick;

	private string playerName = string.Empty;

	void OnGUI()
	{
		if (showMessage)
		{
			GUI.depth = 0;
			GUI.BeginGroup(new Rect(Screen.width / 2 - 200, Screen.height / 2 - 75, 400, 150));
			GUI.Box(new Rect(0, 0, 400, 150), message);
			playerName = GUI.TextField(new Rect(50, 50, 300, 30), playerName);
			if (GUI.Button(new Rect(150, 100, 100, 30), "OK"))
			{
				string typedName = playerName;
				playerName = string.Empty;
				if (OnClick != null)
				{
					OnClick(typedName);
				}
			}
			GUI.EndGroup();
		}
	}
}
