// Stands in for the Appodeal ads SDK (AppodealAds.Unity.Api / AppodealAds.Unity.Common).
// No ad is fetched or drawn: it prints what is shown or hidden. An initialised type counts as
// loaded; a shown rewarded video plays through at once and tells the rewarded listener; clickBanner
// (not in the SDK) stands for a player's click on the shown banner, for the example host's use.
using System;

namespace AppodealAds.Unity.Common {
    // Banner_Bottom is the banner placed at the bottom: the BANNER flag plus a position bit.
    [Flags]
    public enum AppodealAdType {
        Interstitial = 1,
        SkippableVideo = 2,
        Banner = 4,
        Banner_Bottom = 4 | 8,
        RewardedVideo = 16,
        NonSkippableVideo = 32
    }

    public interface IBannerAdListener {
        void onBannerLoaded();
        void onBannerFailedToLoad();
        void onBannerShown();
        void onBannerClicked();
    }

    public interface IRewardedVideoAdListener {
        void onRewardedVideoLoaded();
        void onRewardedVideoFailedToLoad();
        void onRewardedVideoShown();
        void onRewardedVideoFinished(int amount, string name);
        void onRewardedVideoClosed();
    }
}

namespace AppodealAds.Unity.Api {
    using AppodealAds.Unity.Common;

    public static class Appodeal {
        public const int INTERSTITIAL = (int) AppodealAdType.Interstitial;
        public const int SKIPPABLE_VIDEO = (int) AppodealAdType.SkippableVideo;
        public const int BANNER = (int) AppodealAdType.Banner;
        public const int BANNER_BOTTOM = (int) AppodealAdType.Banner_Bottom;
        public const int REWARDED_VIDEO = (int) AppodealAdType.RewardedVideo;
        public const int NON_SKIPPABLE_VIDEO = (int) AppodealAdType.NonSkippableVideo;
        private const int POSITION_BITS = 8;

        private static int initialisedTypes;
        private static bool bannerShown;
        private static IBannerAdListener bannerListener;
        private static IRewardedVideoAdListener rewardedListener;

        private static string Name(int adTypes) {
            return ((AppodealAdType) adTypes).ToString();
        }

        public static void initialize(string appKey, int adTypes) {
            initialisedTypes |= adTypes & ~POSITION_BITS;
            Console.WriteLine("Appodeal: initialize " + appKey + " for " + Name(adTypes));
        }

        public static void confirm(int adTypes) {
            Console.WriteLine("Appodeal: confirm " + Name(adTypes));
        }

        public static void disableNetwork(string network) {
            Console.WriteLine("Appodeal: disable network " + network);
        }

        public static void setBannerCallbacks(IBannerAdListener listener) {
            bannerListener = listener;
        }

        public static void setRewardedVideoCallbacks(IRewardedVideoAdListener listener) {
            rewardedListener = listener;
        }

        public static bool isLoaded(int adTypes) {
            int kinds = adTypes & ~POSITION_BITS;
            return kinds != 0 && (initialisedTypes & kinds) == kinds;
        }

        public static bool show(int adTypes) {
            if (!isLoaded(adTypes)) {
                Console.WriteLine("Appodeal: " + Name(adTypes) + " not loaded, nothing shown");
                return false;
            }
            Console.WriteLine("Appodeal: show " + Name(adTypes));
            if ((adTypes & BANNER) != 0) {
                bannerShown = true;
                if (bannerListener != null) bannerListener.onBannerShown();
            }
            if ((adTypes & REWARDED_VIDEO) != 0 && rewardedListener != null) {
                rewardedListener.onRewardedVideoShown();
                rewardedListener.onRewardedVideoFinished(0, "");
                rewardedListener.onRewardedVideoClosed();
            }
            return true;
        }

        public static void hide(int adTypes) {
            if ((adTypes & BANNER) != 0 && bannerShown) {
                bannerShown = false;
                Console.WriteLine("Appodeal: hide banner");
            }
        }

        // Not in the SDK: the player clicks the banner on screen; with no banner shown there is
        // nothing to click.
        public static void clickBanner() {
            if (!bannerShown) {
                Console.WriteLine("Appodeal: no banner shown to click");
                return;
            }
            Console.WriteLine("Appodeal: banner clicked");
            if (bannerListener != null) bannerListener.onBannerClicked();
        }
    }
}
