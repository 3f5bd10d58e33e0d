using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Example;
using Microsoft.AspNetCore.Builder;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// A sprite as the screen shows it.
	/// </summary>
	public class Seen
	{
		public string Image;
		public float X, Y, Width, Height;

		/// <summary>
		/// A human's distance, read off its size: the scenes scale humans 1.2 - 0.2 x distance.
		/// </summary>
		public int Distance { get { return (int)Math.Round((1.2f - Height / 2f) / 0.2f); } }

		public float HeadY { get { return Y + 0.4f * Height; } }
	}

	/// <summary>
	/// Fresh runs of the player with the example's scenes and their own PlayerPrefs file, driven by
	/// the player's commands; the game server's stand-in runs on a free loopback port.
	/// </summary>
	public static class GameRun
	{
		static WebApplication server;
		static string serverUrl;
		public static WebService.AccountStore Accounts;
		static readonly string prefsFolder = Path.Combine(Path.GetTempPath(), "sniper-tests-" + Guid.NewGuid());

		static GameRun()
		{
			Scenes.Register();
			Directory.CreateDirectory(prefsFolder);
			AppDomain.CurrentDomain.ProcessExit += (sender, e) => Directory.Delete(prefsFolder, true);
		}

		static int FreePort()
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		static string Server()
		{
			if (server == null)
			{
				serverUrl = "http://127.0.0.1:" + FreePort();
				server = WebService.Program.Create(new[] { "--urls", serverUrl });
				server.StartAsync().Wait();
				Accounts = (WebService.AccountStore)server.Services.GetService(typeof(WebService.AccountStore));
			}
			return serverUrl;
		}

		/// <summary>
		/// Online points the game's address at the server stand-in, offline at a port where nothing
		/// answers. Answers the PlayerPrefs file.
		/// </summary>
		public static string Start(bool online, string prefs = null, bool deleteAllPrefs = false)
		{
			CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;
			string address = online ? Server() : "http://127.0.0.1:" + FreePort();
			Environment.SetEnvironmentVariable(WebService1.ADDRESS_VARIABLE, address + WebService.Program.Path);
			Scenes.deleteAllPrefs = deleteAllPrefs;
			prefs = prefs ?? Path.Combine(prefsFolder, Guid.NewGuid() + ".json");
			UnityEngine.Random.seed = 7;
			UnityEngine.HeadlessPlayer.Start(Scenes.First, prefs);
			return prefs;
		}

		public static string Do(params string[] commands)
		{
			string output = "";
			foreach (string command in commands)
			{
				output += UnityEngine.HeadlessPlayer.Execute(command);
			}
			Assert.Empty(UnityEngine.HeadlessPlayer.Exceptions);
			return output;
		}

		public static string Screen()
		{
			return Do("screen");
		}

		/// <summary>
		/// First run up to the main menu: the language, the splash, and the first player's name.
		/// </summary>
		public static void NewPlayer(string language, string name)
		{
			Do("wait 0.5", "click " + language, "wait 2.5", "type " + name, "click OK", "wait 0.1");
		}

		public static void StartLevel()
		{
			Do("click fight_btn", "click selectWeapon", "click start_btn", "wait 0.2");
		}

		public static List<Seen> Sprites(string screen)
		{
			return Regex.Matches(screen, @"sprite \S+ \[(?:[^/\]]*/)?([^\]]*)\] \((\S+), (\S+)\) (\S+)x(\S+)").Select(m => new Seen
			{
				Image = m.Groups[1].Value,
				X = Number(m.Groups[2].Value),
				Y = Number(m.Groups[3].Value),
				Width = Number(m.Groups[4].Value),
				Height = Number(m.Groups[5].Value),
			}).ToList();
		}

		public static float Number(string text)
		{
			return float.Parse(text, CultureInfo.InvariantCulture);
		}

		public static float[] Camera()
		{
			Match m = Regex.Match(Screen(), @"camera \((\S+), (\S+), ");
			return new float[] { Number(m.Groups[1].Value), Number(m.Groups[2].Value) };
		}

		/// <summary>
		/// The HUD's score or timer box, as a number.
		/// </summary>
		public static int Score()
		{
			return int.Parse(Regex.Match(Screen(), "box \"Score : (-?\\d+)\"").Groups[1].Value);
		}

		public static float Timer()
		{
			Match m = Regex.Match(Screen(), "box \"(\\d+):(\\d+):(\\d+)\"");
			return int.Parse(m.Groups[1].Value) * 60 + int.Parse(m.Groups[2].Value) + int.Parse(m.Groups[3].Value) / 100f;
		}

		/// <summary>
		/// Waits until a human whose image starts with kind is on screen and passes the test.
		/// </summary>
		public static Seen WaitFor(string kind, Func<Seen, bool> test)
		{
			for (int tries = 0; tries < 200; tries++)
			{
				Seen found = Sprites(Screen()).FirstOrDefault(s => s.Image.StartsWith(kind) && test(s));
				if (found != null) return found;
				Do("wait 0.1");
			}
			throw new Exception("no " + kind + " came");
		}

		/// <summary>
		/// Pans the camera, and so the scope's centre, onto a point: the mouse moves the camera by
		/// its sensitivity of 0.1.
		/// </summary>
		public static void PanTo(float x, float y)
		{
			float[] camera = Camera();
			Do(string.Format(CultureInfo.InvariantCulture, "move {0} {1}", (x - camera[0]) * 10, (y - camera[1]) * 10));
		}

		public static void Aim()
		{
			Do("mouse 1", "wait 0.3");
		}
	}
}
