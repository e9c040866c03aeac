// The main menu opens in the machine's language with its rate-us and play-hint rules and
// the banner; play loads the garage; rate us; the social links pay once each; sharing.
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class MenuTests : GameTest
	{
		static MainmenuDirector Menu => Find<MainmenuDirector>();

		/// <summary>
		/// Takes one bool and checks four Russian/English object pairs: the logo, the play button
		/// image, the more-games image and the social button. In each pair exactly one object is
		/// active, Russian when russian is true and English otherwise, so a pair with both or
		/// neither active fails.
		/// </summary>
		static void AssertRuOrEng(bool russian)
		{
			var words = Find<MainMenuLocalizator>();
			foreach (var (ru, eng) in new[] { (words.gameLogoRu, words.gameLogoEng), (words.playButtonImageRu, words.playButtonImageEng),
				(words.moreGamesButtonImageRu, words.moreGamesButtonImageEng), (words.vkButtonRu, words.vkButtonEng) })
			{
				Assert.Equal(russian, ru.activeSelf);
				Assert.Equal(!russian, eng.activeSelf);
			}
		}

		[Fact]
		public void OpeningTranslatesLabelsShowsEnglishImagesHidesRateUsOnFirstStartAndShowsBanner()
		{
			var words = Find<MainMenuLocalizator>();
			// On the default machine language the labels get English text. The newline is part of
			// the expected text, so the top label is checked as two lines.
			Assert.Equal("Please <i>Rate</i> Us!\nHelp us improve", words.upText.text);
			Assert.Equal("No, later...", words.laterButtonText.text);
			Assert.Equal("LOADING", words.loadingText.text);
			AssertRuOrEng(false);
			// On the first start the rate-us box stays hidden, but rateUsFirstTime is saved as 1.
			// That saved flag is why the box appears from the second start on, as the rate-us test
			// shows.
			Assert.False(Menu.rateUsContainer.activeSelf);
			Assert.Equal(1, PlayerPrefs.GetInt("rateUsFirstTime"));
			// The play hint shows because MainmenuHintImage has not been saved yet. Pressing play
			// saves it, as the next test shows.
			Assert.True(Menu.playButtonHintImage.activeSelf);
			Assert.Equal(200, Cash);
			// opening holds what was printed while the game started, so the banner must already be
			// shown before any tap.
			Assert.Contains("Appodeal: show Banner_Bottom", opening);
			NoErrors(opening);
		}

		[Theory]
		[InlineData("ru_RU.UTF-8")]
		[InlineData("uk_UA.UTF-8")]
		[InlineData("be_BY.UTF-8")]
		public void RussianUkrainianAndBelarusianMachinesKeepTheRussianLabelsAndImages(string lang)
		{
			// Restart with a locale string opens the game again as if on a machine with that
			// language. All three locales must give the Russian set.
			Restart(lang);
			var words = Find<MainMenuLocalizator>();
			Assert.Equal("Оцените нас!\nПомогите нам стать лучше", words.upText.text);
			Assert.Equal("Нет, позже...", words.laterButtonText.text);
			Assert.Equal("Загрузка...", words.loadingText.text);
			AssertRuOrEng(true);
		}

		[Fact]
		public void PlaySavesTheHintFlagRemovesTheBannerShowsLoadingAndLoadsTheGarage()
		{
			// Taken before the tap, so the later checks read the director that handled the press
			// and not whatever Find returns once the garage scene is active.
			var menu = Menu;
			string printed = Run("tap MainmenuDirector.pressPlay");
			Assert.Equal(1, PlayerPrefs.GetInt("MainmenuHintImage"));
			Assert.False(menu.playButtonHintImage.activeSelf);
			Assert.True(menu.loadingContainer.activeSelf);
			// Removing "\r" makes the two-line expectation match whichever line ending was
			// printed. It also fixes the order: the click sound comes before the banner is hidden.
			Assert.Contains("Sound: clickForward\nAppodeal: hide banner", printed.Replace("\r", ""));
			Assert.Equal(MenuScenes.Garage, Player.ActiveScene);
			Assert.NotNull(Find<NewGarageDirector>());
			NoErrors(printed);

			// The next run of the app opens without the play hint.
			Restart();
			// Menu looks the director up again after the restart, so this reads the new scene's
			// hint, which stays hidden because the flag was saved.
			Assert.False(Menu.playButtonHintImage.activeSelf);
		}

		[Fact]
		public void RateUsShowsFromTheSecondStartNegativeJustHidesPositiveOpensTheStoreAndIsNeverAskedAgain()
		{
			// The test starts on the first run, so this restart is the second start, and the box
			// shows.
			Restart();
			Assert.True(Menu.rateUsContainer.activeSelf);
			// Negative only hides the box: no store link opens and no analytics event is sent.
			string printed = Run("tap MainmenuDirector.pressNegativeRate");
			Assert.False(Menu.rateUsContainer.activeSelf);
			Assert.DoesNotContain("OpenURL", printed);
			Assert.DoesNotContain("Analytics", printed);

			// Refusing saved no lasting answer, so the next start asks again.
			Restart();
			Assert.True(Menu.rateUsContainer.activeSelf);
			printed = Run("tap MainmenuDirector.pressPositiveRate");
			Assert.False(Menu.rateUsContainer.activeSelf);
			Assert.Contains("OpenURL: market://details?id=com.valrelin.RussianMarshrutka", printed);
			Assert.Contains("Analytics: ClickRateUs", printed);
			NoErrors(printed);

			// After a positive answer even a later start keeps the box hidden.
			Restart();
			Assert.False(Menu.rateUsContainer.activeSelf);
		}

		/// <summary>
		/// Each name is used four ways: as the press method's suffix, in lower case as the badge
		/// field prefix and URL path, and inside the PlayerPrefs key "is" + name + "Rewarded".
		/// </summary>
		static readonly string[] Networks = { "Facebook", "Twitter", "Youtube", "Vk" };

		/// <summary>
		/// Reads a public field by reflection. For "Facebook" it reads facebookCanHide from the
		/// LinksDirector found in the scene.
		/// </summary>
		static GameObject Badge(string network) =>
			(GameObject)typeof(LinksDirector).GetField(network.ToLower() + "CanHide").GetValue(Find<LinksDirector>());

		[Fact]
		public void EachSocialLinkOpensItsPageAndPays150WithTheRewardSoundOnlyOnItsFirstPress()
		{
			// Back in the main menu after a race, a first press still pays once.
			Run("tap MainmenuDirector.pressPlay", "tap NewGarageDirector.TapOnTimeRacingMission 0",
				"tap GameMenusDirectorScript.TapOnLoadAnotherScene " + MenuScenes.MainMenu);
			Assert.Equal(MenuScenes.MainMenu, Player.ActiveScene);
			foreach (string network in Networks)
			{
				// Cash is read anew for each network, so each one must add exactly 150 of its own.
				int cash = Cash;
				string first = Run("tap LinksDirector.press" + network);
				Assert.Equal(cash + 150, Cash);
				Assert.Contains("Sound: reward", first);
				Assert.False(Badge(network).activeSelf);
				Assert.Equal(1, PlayerPrefs.GetInt("is" + network + "Rewarded"));

				// A second press opens the page again (checked for both presses below) but leaves
				// cash unchanged and plays no reward sound.
				string again = Run("tap LinksDirector.press" + network);
				Assert.Equal(cash + 150, Cash);
				Assert.DoesNotContain("Sound: reward", again);
				foreach (string printed in new[] { first, again })
				{
					Assert.Contains("OpenURL: https://links.example/" + network.ToLower(), printed);
					// Comparing two bools checks both directions: only Vk logs the analytics
					// event, and the other three must not.
					Assert.Equal(network == "Vk", printed.Contains("Analytics: TapOnVkontakte"));
					NoErrors(printed);
				}
			}

			// The more-games link pays nothing and has no reward flag.
			int before = Cash;
			string more = Run("tap LinksDirector.pressMoreGames");
			Assert.Contains("OpenURL: market://search?q=pub:Best Free 3D Games", more);
			Assert.Contains("Analytics: TapOnMoreGames", more);
			Assert.Equal(before, Cash);
		}

		[Fact]
		public void SocialRewardsAreRememberedAcrossARestart()
		{
			Run("tap LinksDirector.pressFacebook", "tap LinksDirector.pressVk");
			// Read after both first presses, so it already holds the two payments.
			int cash = Cash;
			Restart();
			// The reward flags outlive the restart, so the paid badges stay hidden while Twitter's
			// still shows.
			Assert.False(Badge("Facebook").activeSelf);
			Assert.False(Badge("Vk").activeSelf);
			Assert.True(Badge("Twitter").activeSelf);
			// Pressing the already paid links after the restart adds nothing. Only the unpaid
			// Twitter link still pays 150.
			Run("tap LinksDirector.pressFacebook", "tap LinksDirector.pressVk");
			Assert.Equal(cash, Cash);
			Run("tap LinksDirector.pressTwitter");
			Assert.Equal(cash + 150, Cash);
		}

		[Theory]
		[InlineData("en_US.UTF-8", "Share \"Please share us with Facebook app!\": Russian Car on the streets | Look at this ")]
		[InlineData("ru_RU.UTF-8", "Share \"Поделитесь через приложение ВКонтакте\": Русская Маршрутка на улицах Америки | Зацени что я тут нашел ")]
		public void ShareSendsTheMessageInTheMachinesLanguage(string lang, string message)
		{
			Restart(lang);
			string printed = Run("tap NativeFunctons.shareImage1");
			// The expected line is the localised message with the store link added right after its
			// trailing space, followed by the image name.
			Assert.Contains(message + "https://play.google.com/store/apps/details?id=com.valrelin.RussianMarshrutka | image shareImage", printed);
			NoErrors(printed);
		}
	}
}
