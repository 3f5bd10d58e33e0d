/*
 * Plays the first level end to end through the headless player. Each test starts a fresh run,
 * creates a player through the menus and enters the level, then drives the mouse, keyboard and
 * clock with commands. It reads the screen dump back as sprites, camera, timer and score, and
 * checks game singletons such as Stats and GameManager directly. Play and HeadShot wrap the common
 * steps. Tests call Aim before HeadShot, because a shot fired without the scope leaves no mark.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static Tests.GameRun;

namespace Tests
{
	public class LevelTests
	{
		static void Play(bool online, string name)
		{
			Start(online);
			NewPlayer("English", name);
			StartLevel();
		}

		static List<Seen> Clouds(string screen)
		{
			return Sprites(screen).Where(s => s.Image.StartsWith("Cloud")).ToList();
		}

		/// <summary>
		/// Aims at an enemy's head that is at least minDistance away and fires; answers the enemy.
		/// </summary>
		static Seen HeadShot(int minDistance)
		{
			// Distance comes from sprite height, so a height of 2.0 gives (1.2 - 1.0) / 0.2 = 1
			// and 1.6 gives 2. HeadY lies 0.4 of the height above Y.
			Seen enemy = WaitFor("Enemy", s => s.Distance >= minDistance);
			PanTo(enemy.X, enemy.HeadY);
			Do("mouse 0");
			return enemy;
		}

		[Fact]
		public void ChosenWeaponAndLevelAreKeptAndStartRunsTheTimer()
		{
			Start(false);
			NewPlayer("English", "Ann");
			// The texture is resized before the weapon page opens, and the assertion expects 300 x
			// 100 pixels to show as a 3.00 x 1.00 sprite.
			Texture start = SmartLocalization.LanguageManager.Instance.GetTexture("Button.start_h");
			start.width = 300;
			start.height = 100;
			Assert.Contains("sprite start_btn [Button.start_h] (3.00, -3.00) 3.00x1.00", Do("click fight_btn", "click selectWeapon", "wait 0.1", "screen"));
			Do("click sayad_btn", "click start_btn", "wait 0.5");
			Assert.Equal("sayad", GameManager.INSTANCE.selectedWeapon);
			Assert.Equal("Iraq", GameManager.INSTANCE.currentLevelName);
			Assert.Contains("scene Iraq", Screen());
			float time = Timer();
			Do("wait 2");
			// Two seconds of waiting should take about two seconds off the countdown, give or take
			// 0.1.
			Assert.InRange(Timer(), time - 2.1f, time - 1.9f);
		}

		[Fact]
		public void ShotsScoreOnlyThroughTheScopeOncePerReload()
		{
			Play(false, "Ann");
			// This shot is fired before aiming and must leave no particle.
			Do("mouse 0", "wait 0.3");
			Assert.DoesNotContain("ShotParticle", Screen());
			Aim();
			Seen enemy = HeadShot(1);
			// A second shot straight after the hit falls inside the reload, so only one particle
			// may show. Accuracy stays at 1, so neither extra click counted as a shot.
			Do("mouse 0");
			Assert.Single(Regex.Matches(Screen(), "sprite ShotParticle"));
			Do("wait 0.3");
			Assert.Equal(200 * enemy.Distance, Score());
			Assert.Equal(1f, Stats.getAccuracy());
			Do("wait 0.5");
			Seen civilian = WaitFor("Civilian", s => true);
			// The civilian is hit at Y rather than its head; any hit costs 100.
			PanTo(civilian.X, civilian.Y);
			Do("mouse 0", "wait 0.3");
			Assert.Equal(200 * enemy.Distance - 100, Score());
		}

		[Fact]
		public void HumansSpawnApartAreCountedWhenKilledOrEscapedAndOffScreenOnesGetAnArrow()
		{
			Play(false, "Ann");
			Seen arrow = null;
			// Polls for up to 10 seconds for an arrow near the left edge, which marks a human off
			// screen.
			for (int tries = 0; arrow == null && tries < 100; tries++)
			{
				arrow = Sprites(Do("wait 0.1", "screen")).FirstOrDefault(s => s.Image == "arrow" && s.X < -8.8f);
			}
			Assert.NotNull(arrow);
			List<Seen> humans = Sprites(Screen()).Where(s => Regex.IsMatch(s.Image, "^(Enemy|Civilian|Animal)")).ToList();
			// Distinct position strings mean no two humans share a spawn point.
			Assert.Equal(humans.Count, humans.Select(h => h.X + "," + h.Y).Distinct().Count());
			// -12 is the camera's left limit, as the camera test shows.
			PanTo(-12, arrow.Y);
			string screen = Do("wait 0.1", "screen");
			Assert.Contains(Sprites(screen), s => s.X < -9 && s.Height > 1);
			Assert.DoesNotContain(Sprites(screen), s => s.Image == "arrow" && s.X < -20);
			PanTo(0, 0);
			Aim();
			HeadShot(1);
			Do("wait 1");
			Assert.Equal(1, Stats.getNumEnemyShoted());
			// Twelve more seconds let remaining enemies leave, which counts them as escaped.
			Do("wait 12");
			Assert.True(Stats.getNumEnemyLived() > 0);
		}

		[Fact]
		public void MousePansTheCameraWithinItsLimitsAndAShotShakesIt()
		{
			Play(false, "Ann");
			// Huge moves clamp the camera to x within ±12 and y within ±3.
			Do("move 1000 1000");
			Assert.Equal(new float[] { 12, 3 }, Camera());
			Do("move -1000 -1000");
			Assert.Equal(new float[] { -12, -3 }, Camera());
			// At sensitivity 0.1, moving 120 by 30 from (-12, -3) lands on (0, 0).
			Do("move 120 30");
			Assert.Equal(new float[] { 0, 0 }, Camera());
			Aim();
			Do("mouse 0", "wait 0.3");
			// The shot's shake lifts the camera more than 0.5 up, and it settles back within half
			// a second.
			Assert.True(Camera()[1] > 0.5f);
			Do("wait 0.5");
			Assert.Equal(new float[] { 0, 0 }, Camera());
		}

		[Fact]
		public void HeldBreathFillsTheBarAndDrainsBackToReady()
		{
			Play(false, "Ann");
			Aim();
			Do("hold LeftShift 2");
			// Two seconds of held breath fill the bar to 40 pixels. One second later it is 26, and
			// by the last wait the bar is gone.
			Assert.Contains("texture \"progress_full\" [1080,680,40,20]", Screen());
			Do("wait 1");
			Assert.Contains("texture \"progress_full\" [1080,680,26,20]", Screen());
			Do("wait 2.5");
			Assert.DoesNotContain("progress", Screen());
			Assert.Equal(KeepBreadState.Ready, KeepBread.state);
		}

		[Fact]
		public void EscapePausesAndThePauseMenuResumesRestartsOrLeaves()
		{
			Play(false, "Ann");
			string screen = Do("wait 1", "press Escape", "screen");
			Assert.Contains("box \"Paused\"", screen);
			Assert.Equal(0, Time.timeScale);
			float time = Timer();
			Do("wait 1");
			Assert.Equal(time, Timer());
			Do("click Button.back_n", "wait 1");
			Assert.DoesNotContain("Paused", Screen());
			Assert.InRange(Timer(), time - 1.1f, time - 0.9f);
			Do("press Escape", "click Button.restart_n", "wait 0.2");
			Assert.Contains("scene Iraq", Screen());
			// A restart reloads the level with a fresh 60 second countdown.
			Assert.InRange(Timer(), 59.5f, 60f);
			Assert.Contains("sprite fight_btn", Do("press Escape", "click Button.menu_n", "wait 0.5", "screen"));
		}

		[Fact]
		public void TimerRunsDownGainsTimeForDistantKillsAndEndsInTheResults()
		{
			Play(false, "Ann");
			Aim();
			Seen enemy = WaitFor("Enemy", s => s.Distance >= 2);
			PanTo(enemy.X, enemy.HeadY);
			float before = Timer();
			// The bonus is indexed by distance 0 to 4. An enemy at distance 3 gives "+ 5 seconds",
			// and distance 1 gives none.
			int bonus = new[] { 0, 0, 3, 5, 10 }[enemy.Distance];
			string screen = Do("mouse 0", "wait 0.4", "screen");
			Assert.Contains("label \"+ " + bonus + " seconds\"", screen);
			// The timer lost about 0.4 seconds waiting and gained the bonus.
			Assert.InRange(Timer(), before - 0.5f + bonus, before - 0.3f + bonus);
			// Waits until half a second is left: the level is still up, and one more second brings
			// the results.
			Do("wait " + (Timer() - 0.5f).ToString(System.Globalization.CultureInfo.InvariantCulture));
			Assert.Contains("scene Iraq", Screen());
			Assert.Contains("scene Stats", Do("wait 1", "screen"));
		}

		[Fact]
		public void ResultsShowTheRunSaveTheBestSendTheTotalAndOfferReplayMenuAndNextLevel()
		{
			Play(true, "Rita");
			Player player = ProfileManager.INSTANCE.GetSelectedPlayer();
			Aim();
			int score = 200 * HeadShot(1).Distance;
			// 80 seconds outlasts the 60 second timer plus the largest bonus of 10.
			string screen = Do("wait 80", "screen");
			Assert.Contains("label \"Enemies killed : 1\"", screen);
			Assert.Contains("label \"Accuracy : 100.0 %\"", screen);
			Assert.Contains("texture \"stats_tablet\" [160,0,960,720]", screen);
			Assert.Contains("label \"Score : " + score + "\"", screen);
			Assert.Contains("label \"Best level score : " + score + "\"", screen);
			// The score is below 6000, so no next level button is offered.
			Assert.Contains("label \"Score needed for the next level : 6000\"", screen);
			Assert.Equal(3, Regex.Matches(screen, "texture \"star_o(n|ff)\"").Count);
			Assert.Equal(score, HighScoreManager.INSTANCE.GetScoreByLevel("Iraq"));
			Assert.Equal(score, Accounts.ScoreOf("Rita", player.uniqeId));
			Assert.DoesNotContain("nextLevel", screen);

			Assert.Contains("scene Iraq", Do("click Button.replay_n", "wait 0.5", "screen"));
			// Saving 6000 directly is enough for the replay's results to show it as best and to
			// offer the next level.
			HighScoreManager.INSTANCE.SaveScoreByLevel(6000, "Iraq");
			screen = Do("wait 70", "screen");
			Assert.Contains("label \"Best level score : 6000\"", screen);
			Assert.Contains("scene Syria", Do("click Button.nextLevel_n", "wait 0.5", "screen"));
			Do("wait 70");
			Assert.Contains("sprite fight_btn", Do("click Button.menu_n", "wait 0.5", "screen"));
		}

		[Fact]
		public void CloudsStayWithinTheirNumberAndAreReplacedWhileTheFogScrollsAndWraps()
		{
			Play(false, "Ann");
			// A larger orthographic size widens the view so every cloud and the fog stay listed.
			UnityEngine.Camera.main.orthographicSize = 30;
			Assert.InRange(Clouds(Screen()).Count(c => c.X > -20), 2, 3);
			List<int> counts = new List<int>();
			List<float> fog = new List<float>();
			for (int second = 0; second < 55; second++)
			{
				string screen = Do("wait 1", "screen");
				counts.Add(Clouds(screen).Count);
				fog.Add(Sprites(screen).Single(s => s.Image == "fog").X);
			}
			// Over 55 seconds the count must peak at exactly 5, drop below it later, and refill to
			// 5.
			Assert.True(counts.Max() == 5);
			int full = counts.IndexOf(5);
			int left = counts.FindIndex(full, c => c < 5);
			Assert.True(left > full);
			Assert.Contains(5, counts.Skip(left));
			// A jump of more than 30 to the left is the fog wrapping, and any rise is its scroll.
			Assert.Contains(fog.Zip(fog.Skip(1), (a, b) => b - a), step => step < -30);
			Assert.Contains(fog.Zip(fog.Skip(1), (a, b) => b - a), step => step > 0);
		}
	}
}
