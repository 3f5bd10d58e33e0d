using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using SmartLocalization;
using UnityEngine;
using Xunit;
using static Tests.GameRun;

namespace Tests
{
	public class MenuTests
	{
		[Fact]
		public void FirstRunLoadsTheMenuBehindTheLoadingIndicatorAndOffersThreeLanguages()
		{
			Start(false);
			// At 0.07 seconds the loading texture and label are still up. Half a second later the
			// menu has loaded and no GUI texture remains.
			string loading = Do("wait 0.07", "screen");
			Assert.Contains("guitexture [loading] (0.95, 0.82)", loading);
			Assert.Contains("guitext \"Loading\" (0.95, 0.73)", loading);
			string screen = Do("wait 0.5", "screen");
			Assert.Contains("scene FirstMenu", screen);
			Assert.DoesNotContain("guitexture", screen);
			Assert.Equal(new[] { "English", "Persian", "Arabic" }, Regex.Matches(screen, "button \"(\\w+)\"").Select(m => m.Groups[1].Value));
		}

		[Fact]
		public void ChosenLanguageIsKeptAndALaterRunSkipsThePicker()
		{
			// The returned prefs file is passed to the second Start, so the saved language and
			// player carry over.
			string prefs = Start(false);
			NewPlayer("Arabic", "Ali");
			Do("quit");
			Start(false, prefs);
			// The system culture is set to English on purpose, so the Arabic background and player
			// label show that the saved choice wins.
			CultureInfo.CurrentUICulture = new CultureInfo("en-US");
			string screen = Do("wait 0.5", "screen");
			Assert.DoesNotContain("Select Language", screen);
			Assert.Contains("[background_arabic/background_arabic]", screen);
			Assert.Contains("guitext \"Ali : اللاعب\"", Do("wait 2.5", "screen"));
		}

		[Fact]
		public void FirstPlayerIsAskedForUntilANameIsGiven()
		{
			Start(false);
			Do("wait 0.5", "click English", "wait 2.5");
			// Pressing OK with no name typed keeps asking.
			Assert.Contains("box \"Please enter your name\"", Do("click OK", "wait 0.1", "screen"));
			string screen = Do("type Ann", "click OK", "wait 0.1", "screen");
			Assert.DoesNotContain("Please enter your name", screen);
			Assert.Equal("Ann", ProfileManager.INSTANCE.GetSelectedPlayer().name);
			Assert.Contains("guitext \"Ann : Player\" (0.87, 1.00)", screen);
			Assert.Contains("guitext \"0 : Total score\" (0.40, 1.00)", screen);
		}

		[Fact]
		public void ProfilesPageAddsUpToSixSelectsAndDeletes()
		{
			Start(false);
			NewPlayer("English", "P1");
			Do("click profile_btn");
			// Six more names are tried after P1. Only five fit, so P7 is refused and the newest,
			// P6, is selected.
			for (int player = 2; player <= 7; player++)
			{
				Do("click newUser_btn", "wait 0.1", "type P" + player, "click OK", "wait 0.1");
			}
			string screen = Screen();
			Assert.Equal(6, Regex.Matches(screen, "toggle \"P\\d\"").Count);
			Assert.DoesNotContain("P7", screen);
			// Toggles sit 35 pixels apart: P1 at 285, P2 at 320, P6 at 460.
			Assert.Contains("toggle \"P6\" [190,460,200,30] on", screen);
			// Slot index 1 belongs to P2, so this score shows as P2's total once P2 is selected.
			PlayerPrefs.SetInt("user1Iraqscore", 700);
			screen = Do("click P2", "wait 0.1", "screen");
			Assert.Contains("toggle \"P2\" [190,320,200,30] on", screen);
			Assert.Contains("guitext \"P2 : Player\"", screen);
			Assert.Contains("guitext \"700 : Total score\"", screen);
			screen = Do("click delete_btn", "wait 0.1", "screen");
			Assert.DoesNotContain("P2", screen);
			// Deleting the selected P2 moves the selection to P1 and frees a slot that P8 then
			// takes.
			Assert.Contains("toggle \"P1\" [190,285,200,30] on", screen);
			Assert.Contains("guitext \"P1 : Player\"", screen);
			Assert.Equal(5, ProfileManager.INSTANCE.GetAllPlayers().Count);
			Assert.Contains("toggle \"P8\"", Do("click newUser_btn", "wait 0.1", "type P8", "click OK", "wait 0.1", "screen"));
			// Six deletes empty all profiles, so the name prompt returns.
			for (int left = 6; left > 0; left--)
			{
				screen = Do("click delete_btn", "wait 0.1", "screen");
			}
			Assert.Contains("box \"Please enter your name\"", screen);
			Assert.DoesNotContain(": Player", screen);
		}

		[Fact]
		public void EachMainMenuButtonOpensItsPageAndBackReturns()
		{
			Start(false);
			NewPlayer("English", "Ann");
			string[][] pages =
			{
				new[] { "fight_btn", "sprite iraq_btn" },
				new[] { "profile_btn", "toggle \"Ann\"" },
				new[] { "characters_btn", "sprite friends_btn" },
				new[] { "scores_btn", "sprite refresh_btn" },
				new[] { "settings_btn", "box \"Settings\"" },
			};
			foreach (string[] page in pages)
			{
				string screen = Do("click " + page[0], "wait 0.1", "screen");
				Assert.Contains(page[1], screen);
				// Each page must hide the main menu, and back must bring fight_btn back.
				Assert.DoesNotContain("sprite fight_btn", screen);
				Assert.Contains("sprite fight_btn", Do("click back_btn", "wait 0.1", "screen"));
			}
		}

		[Fact]
		public void InfoGalleriesStepThroughTheirImagesAndWrap()
		{
			Start(false);
			NewPlayer("English", "Ann");
			Do("click characters_btn");
			string[][] galleries =
			{
				new[] { "friends_btn", "InfoPage.friend_1", "InfoPage.friend_2" },
				new[] { "enemies_btn", "InfoPage.enemy_1", "InfoPage.enemy_2" },
				new[] { "weapon_btn", "InfoPage.weapon_shaher", "InfoPage.weapon_sayad" },
			};
			foreach (string[] gallery in galleries)
			{
				// Each gallery holds two images: next shows the second, and next again wraps to
				// the first.
				Assert.Contains("sprite Gallery [" + gallery[1] + "]", Do("click " + gallery[0], "wait 0.1", "screen"));
				Assert.Contains("sprite Gallery [" + gallery[2] + "]", Do("click next_btn", "screen"));
				Assert.Contains("sprite Gallery [" + gallery[1] + "]", Do("click next_btn", "screen"));
				Do("click back_btn", "wait 0.1");
			}
		}

		[Fact]
		public void SettingsSetTheVolumeAndChangeTheLanguage()
		{
			Start(false);
			NewPlayer("English", "Ann");
			Do("click settings_btn", "wait 0.1");
			// A click at (430, 280) is expected to set the slider to 0.25, checked to two
			// decimals.
			Assert.Contains("label \"(0.25)\"", Do("click 430 280", "wait 0.1", "screen"));
			Assert.Equal(0.25f, AudioListener.volume, 2);
			Button back = ((SettingsPage)Object.FindObjectOfType(typeof(SettingsPage))).back_btn;
			// The English texture is kept so that switching to Persian can be shown to swap it for
			// the localized back button.
			Texture englishBack = back.spriteRenderer.sprite.texture;
			string screen = Do("click Persian", "wait 0.1", "screen");
			Assert.Contains("box \"تنظیمات\"", screen);
			Assert.Contains("guitext \"Ann : بازیکن\"", screen);
			Assert.Contains("guitext \"0 : امتیاز کل\"", screen);
			Assert.Equal("fa", LanguageManager.Instance.LoadedLanguage);
			Assert.NotSame(englishBack, back.spriteRenderer.sprite.texture);
			Assert.Same(LanguageManager.Instance.GetTexture("Button.back_n"), back.spriteRenderer.sprite.texture);
		}

		[Fact]
		public void HighScoresListTheTopTenAndTheRankOnlineAndSayNoInternetOffline()
		{
			Start(true);
			NewPlayer("English", "Hana");
			Accounts.SetScore("Zed", "z", Encryptor.EncryptStringAES("900", WebService.AccountStore.DefaultSharedSecret), false);
			string screen = Do("click scores_btn", "wait 0.1", "screen");
			Assert.Contains("label \"Zed\"", screen);
			Assert.Contains("label \"Hana\"", screen);
			// The rank label must match the rank the server computes for this player.
			Assert.Contains("guitext \"" + Accounts.RankOf("Hana", ProfileManager.INSTANCE.GetSelectedPlayer().uniqeId) + " : Rank\"", screen);
			Accounts.SetScore("Yara", "y", Encryptor.EncryptStringAES("950", WebService.AccountStore.DefaultSharedSecret), false);
			// Yara is added after the list loaded, so only refresh can show her.
			Assert.Contains("label \"Yara\"", Do("click refresh_btn", "wait 0.1", "screen"));

			// The second run points at a port with no server, so the list and rank fall back to
			// their offline texts.
			Start(false);
			NewPlayer("English", "Omar");
			screen = Do("click scores_btn", "wait 0.1", "screen");
			Assert.Contains("label \"No internet connection\"", screen);
			Assert.Contains("guitext \"Unknown : Rank\" (0.40, 0.99)", screen);
		}

		[Fact]
		public void LockedLevelShowsItsRequirementUntilTheLevelBeforeHasItsScore()
		{
			Start(false);
			NewPlayer("English", "Ann");
			string screen = Do("click fight_btn", "wait 0.1", "screen");
			Assert.Contains("guitext \"6000 : Required score\"", screen);
			// Syria is locked, so clicking it leaves Iraq selected.
			Do("click syria_btn");
			Assert.Equal("Iraq", GameManager.INSTANCE.selectedLevel);
			HighScoreManager.INSTANCE.SaveNewScore(6000, "Iraq");
			// The page is reopened so it rebuilds with the new Iraq best.
			screen = Do("click back_btn", "click fight_btn", "wait 0.1", "screen");
			Assert.DoesNotContain("6000 : Required score", screen);
			Assert.Contains("guitext \"6000 : Record\"", screen);
			Do("click syria_btn");
			Assert.Equal("Syria", GameManager.INSTANCE.selectedLevel);
		}

		[Fact]
		public void ExitAsksFirstNoClosesTheQuestionYesQuits()
		{
			Start(false);
			NewPlayer("English", "Ann");
			Assert.Contains("box \"Exit the game?\"", Do("click exit_btn", "wait 0.1", "screen"));
			Assert.DoesNotContain("Exit the game?", Do("click No", "wait 0.1", "screen"));
			// Yes quits the run, so the player stops.
			Assert.Contains("the game has quit", Do("click exit_btn", "wait 0.1", "click Yes"));
			Assert.False(HeadlessPlayer.IsRunning);
		}

		[Fact]
		public void DeleteAllPrefsStartsAfresh()
		{
			string prefs = Start(false);
			NewPlayer("English", "Ann");
			HighScoreManager.INSTANCE.SaveNewScore(500, "Iraq");
			Do("quit");
			// The third argument wipes the reused prefs file, so the picker, profile and slot 0
			// score all start empty.
			Start(false, prefs, true);
			Assert.Contains("Select Language", Do("wait 0.5", "screen"));
			Assert.False(ProfileManager.INSTANCE.IsProfileCreated());
			Assert.Equal(0, PlayerPrefs.GetInt("user0Iraqscore"));
		}

		[Fact]
		public void WebServiceKeepsTheScoreSentForgetsADeletedPlayerAndIsSilentWhenDown()
		{
			Start(true);
			NewPlayer("English", "Sami");
			Player player = ProfileManager.INSTANCE.GetSelectedPlayer();
			// A new player's score on the server reads "0", and UpdateScore reports success before
			// the read shows 700.
			Assert.Equal("0", WebServiceManager.INSTANCE.GetMyScore(player.name, player.uniqeId));
			Assert.True(WebServiceManager.INSTANCE.UpdateScore(player.name, player.uniqeId, 700));
			Assert.Equal("700", WebServiceManager.INSTANCE.GetMyScore(player.name, player.uniqeId));
			ProfileManager.INSTANCE.DeletePlayer(player);
			// Deleting a player locally also removes its server account.
			Assert.Null(Accounts.ScoreOf(player.name, player.uniqeId));
			Start(false);
			// Offline, the score request answers null rather than throwing.
			Assert.Null(WebServiceManager.INSTANCE.GetMyScore(player.name, player.uniqeId));
		}
	}
}
