/*
 * Checks the game's scoring, accuracy, star, level unlock and profile slot rules. Most tests call
 * the rule classes directly instead of playing. SetStats resets Stats and then replays counts of
 * shots, hits, kills, escapes and civilian hits. The star test loads the Stats scene, refills the
 * counters case by case, and counts the stars it draws a frame later.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static Tests.GameRun;

namespace Tests
{
	public class RuleTests
	{
		static void SetStats(int shots, int hits, int killed, int escaped, int civilians)
		{
			Stats.resetStats();
			for (int i = 0; i < shots; i++) Stats.AddShoted();
			for (int i = 0; i < hits; i++) Stats.AddValidShoted();
			for (int i = 0; i < killed; i++) Stats.AddEnemyDied();
			for (int i = 0; i < escaped; i++) Stats.AddEnemyLived();
			for (int i = 0; i < civilians; i++) Stats.AddCivilShoted();
		}

		[Fact]
		public void ScoreGoesByBodyPartTimesDistanceAndCiviliansCost100()
		{
			Stats.resetStats();
			Stats.AddScore(ColliderEnemyType.collider_head, HumanDistanceType.Near);
			Assert.Equal(200, Stats.getScore());
			// A body hit at Far adds 300, so 200 + 300 = 500.
			Stats.AddScore(ColliderEnemyType.collider_body, HumanDistanceType.Far);
			Assert.Equal(500, Stats.getScore());
			Stats.AddScore(ColliderEnemyType.collider_feet, HumanDistanceType.VeryFar);
			// Together, the VeryFar feet hit and RemoveScore add 100 to reach 600.
			Stats.RemoveScore();
			Assert.Equal(600, Stats.getScore());
			Stats.resetStats();
			Assert.Equal(0, Stats.getScore());
		}

		[Fact]
		public void AccuracyAndKillPercentageAreZeroWithoutShotsOrEnemies()
		{
			SetStats(0, 0, 0, 0, 0);
			Assert.Equal(0f, Stats.getAccuracy());
			Assert.Equal(0f, Stats.GetEnemyKilledPercentage());
			SetStats(4, 3, 1, 3, 0);
			// 3 hits of 4 shots give 0.75, and 1 killed of 1 + 3 enemies gives 25 %.
			Assert.Equal(0.75f, Stats.getAccuracy());
			Assert.Equal(25f, Stats.GetEnemyKilledPercentage());
		}

		[Fact]
		public void StarsGoByCiviliansAccuracyAndKillsTierByTier()
		{
			Start(false);
			NewPlayer("English", "Ann");
			GameManager.INSTANCE.currentLevelName = "Iraq";
			LoadingManager.LoadLevel("Stats", true);
			Do("wait 0.2");
			// Columns are shots, hits, killed, escaped, civilians hit and expected stars. The
			// second case differs from the first only by one civilian and loses a star. The sixth
			// goes from five civilians to six and falls to 0. The last kills 1 of 6 and gets 0
			// despite 90 % accuracy.
			int[][] cases =
			{
				new[] { 10, 9, 1, 1, 0, 3 },
				new[] { 10, 9, 1, 1, 1, 2 },
				new[] { 20, 17, 9, 11, 2, 2 },
				new[] { 100, 79, 1, 1, 0, 1 },
				new[] { 10, 5, 1, 4, 5, 1 },
				new[] { 10, 5, 1, 4, 6, 0 },
				new[] { 10, 9, 1, 5, 0, 0 },
			};
			foreach (int[] c in cases)
			{
				SetStats(c[0], c[1], c[2], c[3], c[4]);
				Assert.Equal(c[5], Regex.Matches(Do("wait 0.04", "screen"), "texture \"star_on\"").Count);
			}
		}

		[Fact]
		public void LevelsOpenByThePreviousLevelsBest()
		{
			Start(false);
			NewPlayer("English", "Ann");
			Do("wait 0.1");
			GameManager game = GameManager.INSTANCE;
			HighScoreManager.INSTANCE.SaveNewScore(6500, "Iraq");
			HighScoreManager.INSTANCE.SaveNewScore(7000, "Syria");
			game.UnlockLevelsByScore();
			// Iraq's 6500 opens Syria, but Syria's 7000 leaves the third level locked.
			Assert.False(game.levelList[0].isLock);
			Assert.False(game.levelList[1].isLock);
			Assert.True(game.levelList[2].isLock);
			Assert.True(game.NextLevelUnlocked(0));
			Assert.False(game.NextLevelUnlocked(1));
			Assert.False(game.NextLevelUnlocked(2));
			// A lower score does not replace the best, so the sum stays 6500 + 7000.
			HighScoreManager.INSTANCE.SaveNewScore(5000, "Syria");
			Assert.Equal(7000, HighScoreManager.INSTANCE.GetScoreByLevel("Syria"));
			Assert.Equal(13500, HighScoreManager.INSTANCE.GetSumLevelsScore());
		}

		[Fact]
		public void SixProfileSlotsAreFilledInOrderAndAFreedSlotStartsClean()
		{
			Start(false);
			NewPlayer("English", "P0");
			ProfileManager profiles = ProfileManager.INSTANCE;
			Assert.False(profiles.IsUserNamePerfect("   "));
			// Six adds after P0 exceed the six slots, so P6 is refused and P5 stays selected.
			for (int i = 1; i <= 6; i++) profiles.AddPlayer("P" + i);
			Assert.Equal(6, profiles.GetAllPlayers().Count);
			Assert.False(profiles.IsEmptyNewPlace());
			Assert.Equal("P5", profiles.GetSelectedPlayer().name);
			Player second = profiles.GetAllPlayers()[2];
			profiles.SetSelectedPlayer(second);
			HighScoreManager.INSTANCE.SaveNewScore(900, "Iraq");
			// Deleting null removes no one, and deleting the selected P2 moves the selection to
			// P0.
			profiles.DeletePlayer(null);
			profiles.DeletePlayer(second);
			Assert.Equal(-1, profiles.GetPlayerIndex(second));
			Assert.Equal("P0", profiles.GetSelectedPlayer().name);
			// Q takes the freed slot 2 and starts without P2's Iraq score.
			profiles.AddPlayer("Q");
			Assert.Equal(2, profiles.GetPlayerIndex(profiles.GetSelectedPlayer()));
			Assert.Equal(0, HighScoreManager.INSTANCE.GetScoreByLevel("Iraq"));
			Assert.Equal(-1, profiles.GetPlayerIndex(null));
		}
	}
}
