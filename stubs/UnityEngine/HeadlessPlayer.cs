// Stand-in for the Unity engine: the player. It runs frames at a fixed step in Unity's order and
// takes typed commands, one a line, printing the screen as text on request.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public static class HeadlessPlayer
	{
		public const float FrameTime = 1f / 30f;

		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static List<GUIControl> lastDrawn = new List<GUIControl>();
		static GameObject hovered;
		static bool worldClick;

		public static bool IsRunning { get; private set; }

		/// <summary>
		/// Exceptions that escaped the scripts, which Unity would log and go on.
		/// </summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();

		/// <summary>
		/// The start registers how each scene is built, as the editor's scene files would.
		/// </summary>
		public static void RegisterScene(string name, Action build) { builders[name] = build; }

		/// <summary>
		/// A fresh run: the engine's state is cleared, PlayerPrefs are read from prefsFile (else
		/// from UNITY_PLAYERPREFS or the default path) and the first scene is loaded.
		/// </summary>
		public static void Start(string firstScene, string prefsFile = null)
		{
			Scene.Clear();
			Time.now = 0;
			Time.frame = 0;
			Time.timeScale = 1;
			Input.EndFrame();
			Input.held.Clear();
			Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
			Application.pendingLevel = null;
			Application.pendingOperation = null;
			Application.quitRequested = false;
			Screen.showCursor = true;
			AudioListener.pause = false;
			AudioListener.volume = 1;
			lastDrawn = new List<GUIControl>();
			hovered = null;
			Exceptions.Clear();
			PlayerPrefs.Load(prefsFile);
			IsRunning = true;
			LoadScene(firstScene);
		}

		/// <summary>
		/// Keeps the object out of the live scene, as a prefab asset: it neither wakes nor updates,
		/// and Instantiate makes live copies of it.
		/// </summary>
		public static T AsPrefab<T>(T original) where T : Object
		{
			GameObject go = original as GameObject ?? (original as Component).gameObject;
			go.isPrefab = true;
			return original;
		}

		internal static void ReportException(Exception ex)
		{
			Exceptions.Add(ex);
			Console.Error.WriteLine("Exception: " + ex);
		}

		static void LoadScene(string name)
		{
			Action build;
			if (!builders.TryGetValue(name, out build))
			{
				Debug.LogError("No scene named " + name);
				return;
			}
			Scene.Unload();
			Application.currentLevel = name;
			Scene.building = true;
			try
			{
				build();
			}
			finally
			{
				Scene.building = false;
			}
			Scene.WakeAll();
		}

		static void ForEachScript(Func<MonoBehaviour, bool> when, Action<MonoBehaviour> action)
		{
			foreach (GameObject go in Scene.objects.ToArray())
			{
				if (!go.IsLive || !go.activeInHierarchy) continue;
				foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
				{
					if (!script.destroyed && script.gameObject.activeInHierarchy && when(script)) action(script);
				}
			}
		}

		static bool Running(MonoBehaviour script) { return script.started && script.enabled; }

		/// <summary>
		/// As in Unity, a script enabled by a mouse message starts before the Updates of that frame.
		/// </summary>
		static void StartEnabledScripts()
		{
			ForEachScript(s => s.awoken && !s.started && s.enabled, s =>
			{
				s.started = true;
				Scene.Call(s, "Start");
			});
		}

		static void Frame()
		{
			Time.frame++;
			Time.now += Time.deltaTime;
			StartEnabledScripts();
			MouseMessages();
			StartEnabledScripts();
			ForEachScript(Running, s => Scene.Call(s, "Update"));
			ForEachScript(s => true, RunCoroutinesAndInvokes);
			foreach (GameObject go in Scene.objects.ToArray())
			{
				if (!go.IsLive || !go.activeInHierarchy) continue;
				foreach (Animator animator in go.GetComponents<Animator>())
				{
					if (animator.enabled) animator.Tick(Time.deltaTime);
				}
			}
			ForEachScript(Running, s => Scene.Call(s, "LateUpdate"));
			GUI.drawn = new List<GUIControl>();
			GUI.groups.Clear();
			ForEachScript(Running, s => Scene.Call(s, "OnGUI"));
			lastDrawn = GUI.drawn;
			GUI.pendingClick = null;
			GUI.pendingTyping = null;
			Scene.DestroyDue();
			if (Application.pendingLevel != null)
			{
				string level = Application.pendingLevel;
				AsyncOperation operation = Application.pendingOperation;
				Application.pendingLevel = null;
				Application.pendingOperation = null;
				LoadScene(level);
				if (operation != null) operation.isDone = true;
			}
			Input.EndFrame();
			if (Application.quitRequested) Quit();
		}

		static void RunCoroutinesAndInvokes(MonoBehaviour script)
		{
			foreach (Coroutine coroutine in script.coroutines.ToArray())
			{
				if (!script.destroyed && coroutine.Ready) coroutine.Step();
			}
			foreach (KeyValuePair<string, float> invoke in script.invokes.ToArray())
			{
				if (invoke.Value > Time.now || script.destroyed) continue;
				script.invokes.Remove(invoke);
				Scene.Call(script, invoke.Key);
			}
		}

		/// <summary>
		/// OnMouseEnter, OnMouseExit, OnMouseDown and OnMouseUpAsButton to the scripts of the object
		/// whose collider is under the mouse.
		/// </summary>
		static void MouseMessages()
		{
			GameObject over = null;
			Camera camera = Camera.main;
			if (camera != null)
			{
				RaycastHit2D hit = Physics2D.Raycast(camera.ScreenToWorldPoint(Input.mousePosition), Vector2.zero, 0);
				if (hit.collider != null) over = hit.collider.gameObject;
			}
			if (over != hovered)
			{
				if (hovered != null) Scene.SendMessage(hovered, "OnMouseExit", false);
				if (over != null) Scene.SendMessage(over, "OnMouseEnter", false);
				hovered = over;
			}
			if (worldClick && over != null)
			{
				Scene.SendMessage(over, "OnMouseDown", false);
				Scene.SendMessage(over, "OnMouseUpAsButton", false);
			}
			worldClick = false;
		}

		public static void Quit()
		{
			if (!IsRunning) return;
			ForEachScript(s => s.awoken, s => Scene.Call(s, "OnApplicationQuit"));
			PlayerPrefs.Save();
			IsRunning = false;
		}

		/// <summary>
		/// Runs the commands read from input until quit or the end of the input.
		/// </summary>
		public static void Run(TextReader input, TextWriter output)
		{
			string line;
			while (IsRunning && (line = input.ReadLine()) != null)
			{
				output.Write(Execute(line));
				output.Flush();
			}
			Quit();
		}

		/// <summary>
		/// One command: wait S, click NAME, click X Y, press KEY, hold KEY S, mouse N, move DX DY,
		/// type TEXT, screen or quit. Answers what it prints.
		/// </summary>
		public static string Execute(string command)
		{
			if (!IsRunning) return "the game is not running\n";
			string line = command.Trim();
			string verb = line.Split(' ')[0];
			string rest = line.Substring(verb.Length).Trim();
			string[] args = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			float number;
			KeyCode key;
			switch (verb)
			{
				case "":
					return "";
				case "screen":
					return ScreenText();
				case "quit":
					Quit();
					return "the game has quit\n";
				case "wait":
					if (args.Length != 1 || !TryNumber(args[0], out number)) return "usage: wait SECONDS\n";
					for (int i = 0; i < Math.Round(number / FrameTime) && IsRunning; i++) Frame();
					break;
				case "click":
					return Click(rest);
				case "press":
					if (!Enum.TryParse(rest, out key)) return "unknown key: " + rest + "\n";
					Input.down.Add(key);
					Input.held.Add(key);
					Frame();
					Input.held.Remove(key);
					break;
				case "hold":
					if (args.Length != 2 || !Enum.TryParse(args[0], out key) || !TryNumber(args[1], out number)) return "usage: hold KEY SECONDS\n";
					Input.down.Add(key);
					for (int i = 0; i < Math.Round(number / FrameTime) && IsRunning; i++)
					{
						Input.held.Add(key);
						Frame();
					}
					Input.held.Remove(key);
					break;
				case "mouse":
					int button;
					if (!int.TryParse(rest, out button) || button < 0 || button > 2) return "usage: mouse 0|1|2\n";
					Input.mouseDown[button] = true;
					worldClick = button == 0;
					Frame();
					break;
				case "move":
					float dy = 0;
					if (args.Length != 2 || !TryNumber(args[0], out number) || !TryNumber(args[1], out dy)) return "usage: move DX DY\n";
					Input.mouseX = number;
					Input.mouseY = dy;
					Frame();
					break;
				case "type":
					GUI.pendingTyping = rest;
					Frame();
					break;
				default:
					return "unknown command: " + verb + "\n";
			}
			return IsRunning ? "" : "the game has quit\n";
		}

		static bool TryNumber(string text, out float number)
		{
			return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
		}

		/// <summary>
		/// A control drawn last frame by its text or texture name, else an active object by name
		/// through its collider, else a screen point (origin at the top left).
		/// </summary>
		static string Click(string target)
		{
			string[] args = target.Split(' ');
			float x, y;
			if (args.Length == 2 && TryNumber(args[0], out x) && TryNumber(args[1], out y)) return ClickAt(new Vector2(x, y));
			GUIControl control = lastDrawn.FirstOrDefault(c => c.text == target && c.kind != "label" && c.kind != "box" && c.kind != "texture");
			if (control != null) return ClickAt(control.rect.center);
			GameObject go = Scene.objects.FirstOrDefault(o => o.name == target && o.IsLive && o.activeInHierarchy);
			if (go == null) return "nothing named " + target + " on screen\n";
			Collider2D collider = go.GetComponent<Collider2D>();
			if (collider == null || Camera.main == null) return target + " cannot be clicked\n";
			Vector3 point = Camera.main.WorldToScreenPoint(collider.bounds.center);
			return ClickAt(new Vector2(point.x, Screen.height - point.y));
		}

		static string ClickAt(Vector2 point)
		{
			Input.mousePosition = new Vector3(point.x, Screen.height - point.y, 0);
			Input.mouseDown[0] = true;
			if (lastDrawn.Any(c => (c.kind == "button" || c.kind == "toggle" || c.kind == "slider") && c.rect.Contains(point)))
			{
				GUI.pendingClick = point;
			}
			else
			{
				worldClick = true;
			}
			Frame();
			return IsRunning ? "" : "the game has quit\n";
		}

		/// <summary>
		/// What the last frame showed: the scene, the camera, each visible sprite (its world position
		/// and size), each enabled GUIText and GUITexture, and each GUI control.
		/// </summary>
		public static string ScreenText()
		{
			StringBuilder text = new StringBuilder();
			text.AppendLine("scene " + Application.loadedLevelName + string.Format(CultureInfo.InvariantCulture, ", {0:F2} s", Time.time));
			if (Camera.main != null) text.AppendLine("camera " + Camera.main.transform.position);
			foreach (GameObject go in Scene.objects.ToArray())
			{
				if (!go.IsLive || !go.activeInHierarchy) continue;
				foreach (Component component in go.components)
				{
					SpriteRenderer sprite = component as SpriteRenderer;
					GUIText guiText = component as GUIText;
					GUITexture guiTexture = component as GUITexture;
					if (sprite != null && sprite.sprite != null && sprite.isVisible)
					{
						string image = sprite.sprite.texture == null ? "" : sprite.sprite.texture.name;
						if (sprite.sprite.name != "") image = sprite.sprite.name + "/" + image;
						Vector3 size = sprite.bounds.size;
						text.AppendLine("sprite " + go.name + " [" + image + "] " + (Vector2)go.transform.position + string.Format(CultureInfo.InvariantCulture, " {0:F2}x{1:F2}", size.x, size.y));
					}
					if (guiText != null && guiText.enabled) text.AppendLine("guitext \"" + guiText.text + "\" " + (Vector2)go.transform.position);
					if (guiTexture != null && guiTexture.enabled && guiTexture.texture != null) text.AppendLine("guitexture [" + guiTexture.texture.name + "] " + (Vector2)go.transform.position);
				}
			}
			foreach (GUIControl control in lastDrawn) text.AppendLine(control.ToString());
			return text.ToString();
		}
	}
}
