// Ads (start, banner, videos, rewards by the present director, banner clicks), analytics
// events, the Tutela start and the legacy player data with its purchases through IAPDirector.
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class ServicesTests : GameTest
	{
		[Fact]
		public void AdsStartAppodealWithItsTypesAndListenersAndShowAndHideBannerAndVideos()
		{
			// opening is what was printed while the game started.
			string start = opening;
			Assert.Contains("Appodeal: disable network mopub", start);
			Assert.Contains("Appodeal: confirm SkippableVideo", start);
			Assert.Contains("Appodeal: initialize YOUR_APPODEAL_APP_KEY for Interstitial, SkippableVideo, Banner, RewardedVideo, NonSkippableVideo", start);
			// The banner shown callback must follow the show line directly.
			Assert.Contains("Appodeal: show Banner_Bottom\nonBannerShown", start.Replace("\r", ""));

			// After removing the banner, a click finds no banner to handle.
			string hidden = Run("tap AdToAppDemoGUI.RemoveBanner", "click banner");
			Assert.Contains("Appodeal: hide banner", hidden);
			Assert.Contains("Appodeal: no banner shown to click", hidden);

			string shown = Run("tap AdToAppDemoGUI.ShowBanner", "click banner");
			Assert.Contains("Appodeal: show Banner_Bottom", shown);
			Assert.Contains("onBannerClicked", shown);

			// The plain video call shows only the non-skippable kind, with no skippable video and
			// no interstitial.
			string video = Run("tap AdToAppDemoGUI.ShowVideo");
			Assert.Contains("Appodeal: show NonSkippableVideo", video);
			Assert.DoesNotContain("show SkippableVideo", video);
			Assert.DoesNotContain("Interstitial", video);

			// In the main menu no director takes the reward.
			int cash = Cash;
			string rewarded = Run("tap AdToAppDemoGUI.ShowRewarded");
			// The four lines must come in this order: shown, finished, closed.
			Assert.Contains("Appodeal: show RewardedVideo\nonRewardedVideoShown\nonRewardedVideoFinished\nonRewardedVideoClosed", rewarded.Replace("\r", ""));
			Assert.Equal(cash, Cash);
			foreach (string printed in new[] { start, hidden, shown, video, rewarded })
				NoErrors(printed);
		}

		[Fact]
		public void FinishedRewardedVideoOpensAPrizeInTheGarageAndPays150InAGame()
		{
			// Entering the garage makes the garage director the one that handles the next reward.
			Run("tap MainmenuDirector.pressPlay");
			var garage = Find<NewGarageDirector>();
			int cash = Cash;
			string printed = Run("tap AdToAppDemoGUI.ShowRewarded");
			// The prize amount is not fixed, so the test reads it from the analytics line. Cash
			// and the garage's cash label must both grow by that amount.
			int prize = int.Parse(Regex.Match(printed, @"Analytics: TryLuck howMuchCashGot=(\d+)").Groups[1].Value);
			Assert.Equal(cash + prize, Cash);
			Assert.Equal(Cash.ToString(), garage.cashIndicatorText.text);
			Assert.False(garage.prizeBox.activeSelf);
			NoErrors(printed);

			Run("tap NewGarageDirector.TapOnTimeRacingMission 0");
			var game = Find<GameMenusDirectorScript>();
			Assert.NotNull(game);
			cash = Cash;
			// In a game the reward is a fixed 150, and the reward sound plays right after the
			// finished callback.
			printed = Run("tap AdToAppDemoGUI.ShowRewarded");
			Assert.Contains("onRewardedVideoFinished\nSound: reward", printed.Replace("\r", ""));
			Assert.Equal(cash + 150, Cash);
			Assert.Equal(Cash.ToString(), game.cashIndicatorText.text);
			NoErrors(printed);
		}

		[Fact]
		public void BannerClickPays50InTheMenuTheGarageAndAGame()
		{
			// Each banner click pays 50 in whatever scene is open, so the total grows from 50 to
			// 100 to 150 across the menu, the garage and a game.
			int cash = Cash;
			Assert.Contains("onBannerClicked", Run("click banner"));
			Assert.Equal(cash + 50, Cash);

			Run("tap MainmenuDirector.pressPlay");
			Run("click banner");
			Assert.Equal(cash + 100, Cash);
			Assert.Equal(Cash.ToString(), Find<NewGarageDirector>().cashIndicatorText.text);

			Run("tap NewGarageDirector.TapOnTimeRacingMission 0");
			string printed = Run("click banner");
			Assert.Equal(cash + 150, Cash);
			Assert.Equal(Cash.ToString(), Find<GameMenusDirectorScript>().cashIndicatorText.text);
			NoErrors(printed);
		}

		[Fact]
		public void EachAnalyticsCallSendsItsEventWithItsData()
		{
			// Each pair holds what follows "tap AnalyticsDirector." and the line it must print. A
			// numeric argument comes out as a named field, for example "BuyWheel 3" gives
			// wheelNum=3.
			var calls = new (string tap, string line)[]
			{
				("TapOnMoreGames", "TapOnMoreGames"), ("TapOnVkontakte", "TapOnVkontakte"),
				("BuyWheel 3", "BuyWheel wheelNum=3"), ("BuyGlassColor 1", "BuyGlassColor colorNum=1"),
				("BuyWheelColor 2", "BuyWheelColor colorNum=2"), ("BuyBodyColor 3", "BuyBodyColor colorNum=3"),
				("BuyRearLightsColor 4", "BuyRearLightsColor colorNum=4"), ("BuyFrontLightsColor 5", "BuyFrontLightsColor colorNum=5"),
				("BuyFrontDamp 1", "BuyFrontDamp dampNum=1"), ("BuyRearDamp 2", "BuyRearDamp dampNum=2"),
				("StartTimeRacing 0", "StartTimeRacing missionNum=0"), ("StartRadarRacing 1", "StartRadarRacing missionNum=1"),
				("StartTrialRacing 2", "StartTrialRacing missionNum=2"), ("StartFreeRide", "StartFreeRide"),
				("DoneTimeRacing 3", "DoneTimeRacing missionNum=3"), ("DoneRadarRacing 4", "DoneRadarRacing missionNum=4"),
				("DoneTrialRacing 5", "DoneTrialRacing missionNum=5"), ("LoseTimeRacing 1", "LoseTimeRacing missionNum=1"),
				("LoseRadarRacing 2", "LoseRadarRacing missionNum=2"), ("TryLuck 250", "TryLuck howMuchCashGot=250"),
				("RemoveAdsForVirtualCash", "RemoveAdsForVirtualCash"), ("RemoveAdsForRealCash", "RemoveAdsForRealCash"),
				("ClickRateUs", "ClickRateUs"), ("WatchLongUnskippableVideo", "WatchLongUnskippableVideo"),
				("WatchSkippableVideo", "WatchSkippableVideo"), ("GameplayTick 30", "GameplayTick secondsOfGameplay=30"),
			};
			foreach (var (tap, line) in calls)
				Assert.Equal("Analytics: " + line, Run("tap AnalyticsDirector." + tap).Trim());
		}

		[Fact]
		public void TutelaStartsTheSdk()
		{
			Assert.Contains("Tutela: initialize with API key YOUR_TUTELA_API_KEY", opening);
		}

		/// <summary>Starts the game with the given saved cash.</summary>
		PersistentPlayerData StartWithCash(int cash)
		{
			// Saving before the restart makes the new session load this cash.
			PlayerPrefs.SetInt("playerCash", cash);
			PlayerPrefs.Save();
			Restart();
			return Find<PersistentPlayerData>();
		}

		[Fact]
		public void LegacyPlayerDataBuysCarsAndColoursAtTheirPricesOnceAndPaysRewards()
		{
			var data = StartWithCash(850);
			// Buying car 1 twice still charges the jeep price only once, and isJeepOpened is saved
			// as 1.
			string printed = Run("tap PersistentPlayerData.buyCar 1", "tap PersistentPlayerData.buyCar 1");
			Assert.Equal(850 - PersistentPricesData.JEEP_PRICE, Cash);
			Assert.True(data.GetCarIsOpenedByIndex(1));
			Assert.Equal(1, PlayerPrefs.GetInt("isJeepOpened"));

			// Colours 2 and 0 spend what is left after the jeep down to exactly 0.
			printed += Run("tap PersistentPlayerData.buyColor 2", "tap PersistentPlayerData.buyColor 0");
			Assert.Equal(0, Cash);
			Assert.True(data.GetCarColorIsOpenedByIndex(2));
			Assert.Equal(1, PlayerPrefs.GetInt("isPinkColorOpened"));

			// Short of cash: nothing is bought.
			printed += Run("tap PersistentPlayerData.buyColor 3", "tap PersistentPlayerData.buyCar 2");
			Assert.False(data.GetCarColorIsOpenedByIndex(3));
			Assert.False(data.GetCarIsOpenedByIndex(2));
			Assert.Equal(0, Cash);

			// The three rewards together bring cash from 0 to 800, and the player data's own cash
			// reading agrees.
			printed += Run("tap PersistentPlayerData.RewardPlayerWithUnskippableAd", "tap PersistentPlayerData.RewardPlayerForCollectingBonus",
				"tap PersistentPlayerData.RewardPlayerForCollectingAllBonuses");
			Assert.Equal(800, Cash);
			Assert.Equal(800, data.GetPlayerCash);
			NoErrors(printed);
		}

		[Fact]
		public void UnpaidPurchaseChangesNothingAndPaidOneAddsTheCashAndRemovesAds()
		{
			var data = StartWithCash(1000);
			// Purchases are answered as unpaid at first. Index 1 asks for cash_20000, and cash,
			// the noAds key and the player data's no-ads flag all stay unchanged.
			string printed = Run("tap PersistentPlayerData.buyRealCash 1");
			Assert.Contains("Billing: purchase of cash_20000 asked: unpaid", printed);
			Assert.Equal(1000, Cash);
			Assert.Equal(0, PlayerPrefs.GetInt("noAds"));
			Assert.False(NewPersistentPlayerData.Instance.GetNoAds());
			Assert.DoesNotContain("RemoveAdsForRealCash", printed);

			// From here on every purchase request is answered as paid.
			Store.Billing.answerPaid = true;
			// Index 0 asks for cash_2000. It adds FIRST_SHOP_ITEM_CASH, saves noAds as 1, sets the
			// no-ads flag and logs the real-cash analytics event.
			printed = Run("tap PersistentPlayerData.buyRealCash 0");
			Assert.Contains("Billing: purchase of cash_2000 asked: paid", printed);
			Assert.Equal(1000 + PersistentPricesData.FIRST_SHOP_ITEM_CASH, Cash);
			Assert.Equal(1, PlayerPrefs.GetInt("noAds"));
			Assert.True(NewPersistentPlayerData.Instance.GetNoAds());
			Assert.Contains("Analytics: RemoveAdsForRealCash", printed);

			// Index 2 adds THIRD_SHOP_ITEM_CASH on top of the first paid purchase.
			printed += Run("tap PersistentPlayerData.buyRealCash 2");
			Assert.Equal(1000 + PersistentPricesData.FIRST_SHOP_ITEM_CASH + PersistentPricesData.THIRD_SHOP_ITEM_CASH, Cash);
			NoErrors(printed);
		}
	}
}
