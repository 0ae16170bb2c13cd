// Stand-in for the TapsellPlus ad SDK: it answers through the callbacks the game passes, on the next
// frame of the engine. Whether an ad is available is the host's setting (off by default), so a
// request answers with its error callback unless a test or the start turns ads on.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TapsellPlusSDK
{
    public class TapsellError
    {
        public string message;
    }

    public static class TapsellPlus
    {
        // Loaded zones: zone id -> whether the ad there is rewarded.
        static readonly Dictionary<string, bool> loaded = new Dictionary<string, bool>();

        public static void initialize(string key)
        {
            HostCalls.Add("initialize " + key);
        }

        public static void requestRewardedVideo(string zoneId, Action<string> onRequestResponse, Action<TapsellError> onRequestError)
        {
            Request("requestRewardedVideo", zoneId, true, onRequestResponse, onRequestError);
        }

        public static void requestInterstitial(string zoneId, Action<string> onRequestResponse, Action<TapsellError> onRequestError)
        {
            Request("requestInterstitial", zoneId, false, onRequestResponse, onRequestError);
        }

        // A loaded ad opens, rewards (rewarded zones only) and closes; it can be shown once.
        public static void showAd(string zoneId, Action<string> onAdOpened, Action<string> onAdClosed,
            Action<string> onAdRewarded, Action<TapsellError> onShowError)
        {
            HostCalls.Add("showAd " + zoneId);
            Host.RunNextFrame(() =>
            {
                if (!loaded.TryGetValue(zoneId, out bool rewarded))
                {
                    onShowError?.Invoke(new TapsellError { message = "no ad loaded in zone " + zoneId });
                    return;
                }
                loaded.Remove(zoneId);
                onAdOpened?.Invoke(zoneId);
                if (rewarded)
                    onAdRewarded?.Invoke(zoneId);
                onAdClosed?.Invoke(zoneId);
            });
        }

        public static void showBannerAd(string zoneId, int bannerType, int horizontalGravity, int verticalGravity,
            Action<string> onRequestResponse, Action<TapsellError> onRequestError)
        {
            HostCalls.Add("showBannerAd " + zoneId);
            Host.RunNextFrame(() =>
            {
                HostBannerShown = HostAdAvailable;
                if (HostAdAvailable)
                    onRequestResponse?.Invoke(zoneId);
                else
                    onRequestError?.Invoke(new TapsellError { message = "no ad available" });
            });
        }

        public static void hideBanner()
        {
            HostCalls.Add("hideBanner");
            HostBannerShown = false;
        }

        static void Request(string call, string zoneId, bool rewarded, Action<string> onResponse, Action<TapsellError> onError)
        {
            HostCalls.Add(call + " " + zoneId);
            Host.RunNextFrame(() =>
            {
                if (HostAdAvailable)
                {
                    loaded[zoneId] = rewarded;
                    onResponse?.Invoke(zoneId);
                }
                else
                    onError?.Invoke(new TapsellError { message = "no ad available" });
            });
        }

        // ---- Host part, not the package's API ----

        // Whether the ad network has an ad to give. Off by default.
        public static bool HostAdAvailable;
        // Whether a banner is on screen.
        public static bool HostBannerShown;
        // The calls the game made, e.g. "showAd <zone>".
        public static readonly List<string> HostCalls = new List<string>();

        public static void HostReset()
        {
            HostAdAvailable = false;
            HostBannerShown = false;
            HostCalls.Clear();
            loaded.Clear();
        }
    }
}
