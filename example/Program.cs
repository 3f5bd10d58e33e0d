using System;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// Registers the scenes, loads the first one and plays the commands read from standard input
	/// until quit or the end of the input. --delete-all-prefs sets LoadFirstMenu's deleteAllPrefs.
	/// </summary>
	public static class Program
	{
		public static void Main(string[] args)
		{
			Scenes.deleteAllPrefs = Array.IndexOf(args, "--delete-all-prefs") >= 0;
			Scenes.Register();
			HeadlessPlayer.Start(Scenes.First);
			HeadlessPlayer.Run(Console.In, Console.Out);
		}
	}
}
