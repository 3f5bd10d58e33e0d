// Stand-in for the Unity engine: time, screen, application, coroutines, input, prefs and logging.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;
		internal static float now;
		internal static int frame;

		/// <summary>
		/// The player's fixed frame step, scaled by timeScale.
		/// </summary>
		public static float deltaTime { get { return HeadlessPlayer.FrameTime * timeScale; } }

		public static float time { get { return now; } }
	}

	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static bool showCursor = true;
	}

	public static class Application
	{
		internal static string pendingLevel;
		internal static AsyncOperation pendingOperation;
		internal static bool quitRequested;
		internal static string currentLevel = "";

		public static string loadedLevelName { get { return currentLevel; } }

		/// <summary>
		/// The scene is swapped at the end of the frame; the operation is done once it has woken.
		/// </summary>
		public static AsyncOperation LoadLevelAsync(string name)
		{
			pendingLevel = name;
			pendingOperation = new AsyncOperation();
			return pendingOperation;
		}

		public static void Quit()
		{
			quitRequested = true;
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		readonly IEnumerator routine;
		readonly MonoBehaviour owner;
		internal bool done;
		object waitFor;
		float resumeAt;
		int steppedFrame;

		internal Coroutine(IEnumerator routine, MonoBehaviour owner)
		{
			this.routine = routine;
			this.owner = owner;
		}

		/// <summary>
		/// null or a number waits a frame, WaitForSeconds waits game time, a Coroutine or an
		/// AsyncOperation waits until it is done.
		/// </summary>
		internal bool Ready
		{
			get
			{
				if (done || steppedFrame == Time.frame) return false;
				if (waitFor is WaitForSeconds) return Time.now >= resumeAt;
				if (waitFor is Coroutine) return ((Coroutine)waitFor).done;
				if (waitFor is AsyncOperation) return ((AsyncOperation)waitFor).isDone;
				return true;
			}
		}

		internal void Step()
		{
			steppedFrame = Time.frame;
			bool more;
			try
			{
				more = routine.MoveNext();
			}
			catch (Exception ex)
			{
				HeadlessPlayer.ReportException(ex);
				more = false;
			}
			if (!more)
			{
				done = true;
				owner.coroutines.Remove(this);
				return;
			}
			waitFor = routine.Current;
			if (waitFor is WaitForSeconds) resumeAt = Time.now + ((WaitForSeconds)waitFor).seconds;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
		public static void LogException(Exception exception) { Console.Error.WriteLine("Exception: " + exception.Message); }
	}

	/// <summary>
	/// Kept in a JSON file between runs: the path in UNITY_PLAYERPREFS, else one in the home folder.
	/// Written by Save and when the game quits.
	/// </summary>
	public static class PlayerPrefs
	{
		public const string PathVariable = "UNITY_PLAYERPREFS";

		class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		static Store store = new Store();
		static string path;

		public static string DefaultPath
		{
			get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "unity3d", "playerprefs.json"); }
		}

		internal static void Load(string file)
		{
			path = file ?? Environment.GetEnvironmentVariable(PathVariable) ?? DefaultPath;
			store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : new Store();
		}

		public static int GetInt(string key) { return GetInt(key, 0); }

		public static int GetInt(string key, int defaultValue)
		{
			int value;
			return store.ints.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) { store.ints[key] = value; }

		public static string GetString(string key) { return GetString(key, ""); }

		public static string GetString(string key, string defaultValue)
		{
			string value;
			return store.strings.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetString(string key, string value) { store.strings[key] = value; }

		public static void DeleteAll() { store = new Store(); }

		public static void Save()
		{
			if (path == null) return;
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
			File.WriteAllText(path, JsonSerializer.Serialize(store));
		}
	}

	public enum KeyCode
	{
		Escape,
		LeftShift,
	}

	/// <summary>
	/// Fed by the player: each command sets the input of the frame it runs.
	/// </summary>
	public static class Input
	{
		internal static float mouseX, mouseY;
		internal static readonly bool[] mouseDown = new bool[3];
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

		/// <summary>
		/// Screen pixels, origin at the bottom left.
		/// </summary>
		public static Vector3 mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);

		public static float GetAxis(string axisName)
		{
			if (axisName == "Mouse X") return mouseX;
			if (axisName == "Mouse Y") return mouseY;
			return 0;
		}

		public static bool GetMouseButtonDown(int button) { return mouseDown[button]; }

		public static bool GetKey(KeyCode key) { return held.Contains(key); }

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

		internal static void EndFrame()
		{
			mouseX = mouseY = 0;
			Array.Clear(mouseDown, 0, mouseDown.Length);
			down.Clear();
		}
	}
}
