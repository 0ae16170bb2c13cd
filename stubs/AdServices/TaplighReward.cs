// Stand-in for the Tapligh video ad SDK (rewarded and interstitial video): it answers through the
// listeners the game sets, on the next frame of the engine. Whether an ad is available is the host's
// setting (off by default), so a load answers NO_AD_READY unless a test or the start turns ads on.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Tapligh
{
    public enum AdResult
    {
        NO_INTERNET_ACSSES, BAD_TOKEN_USED, NO_AD_READY, INTERNAL_ERROR, TOKEN_EXPIRED, AD_CLICKED,
        AD_IMAGE_CLOSED, AD_VIDEO_CLOSED_AFTER_FULL_VIEW, AD_VIDEO_CLOSED_ON_VIEW, SKIP_AND_CLICKED, SKIP_AND_CLOSED
    }

    public enum LoadErrorStatus
    {
        NO_INTERNET_ACCSSES, APP_NOT_FOUND, AD_UNIT_DISABLED, AD_UNIT_NOT_FOUND, AD_UNIT_NOT_READY, INTERNAL_ERROR, NO_AD_READY
    }

    public enum TokenResult { INTERNAL_ERROR, NOT_USED, SUCCESS, TOKEN_EXPIRED, TOKEN_NOT_FOUND }

    public static class Reward
    {
        public static Action<AdResult, string> OnAdListener;
        public static Action<string, LoadErrorStatus> OnLoadErrorListener;
        public static Action<string, string> OnLoadReadyListener;
        public static Action<string> OnRewardReadyListener;

        static bool initialized;
        static int lastToken;
        // Loaded ad units: unit -> verify token.
        static readonly Dictionary<string, string> loaded = new Dictionary<string, string>();

        public static void Initialize(string key, bool testMode)
        {
            HostCalls.Add("Initialize " + key);
            initialized = true;
        }

        public static bool IsInitializeDone()
        {
            return initialized;
        }

        public static void LoadAd(string unit)
        {
            HostCalls.Add("LoadAd " + unit);
            Host.RunNextFrame(() =>
            {
                if (!HostAdAvailable)
                {
                    OnLoadErrorListener?.Invoke(unit, LoadErrorStatus.NO_AD_READY);
                    return;
                }
                string token = "token" + ++lastToken;
                loaded[unit] = token;
                OnLoadReadyListener?.Invoke(unit, token);
            });
        }

        // A loaded ad is watched to the end: the reward is ready, then the video closes.
        public static void ShowAd(string unit)
        {
            HostCalls.Add("ShowAd " + unit);
            Host.RunNextFrame(() =>
            {
                if (!loaded.TryGetValue(unit, out string token))
                {
                    OnAdListener?.Invoke(AdResult.NO_AD_READY, "");
                    return;
                }
                loaded.Remove(unit);
                OnRewardReadyListener?.Invoke(token);
                OnAdListener?.Invoke(AdResult.AD_VIDEO_CLOSED_AFTER_FULL_VIEW, token);
            });
        }

        // ---- Host part, not the package's API ----

        // Whether the ad network has a video to give. Off by default.
        public static bool HostAdAvailable;
        // The calls the game made, e.g. "ShowAd <unit>".
        public static readonly List<string> HostCalls = new List<string>();

        public static void HostReset()
        {
            OnAdListener = null;
            OnLoadErrorListener = null;
            OnLoadReadyListener = null;
            OnRewardReadyListener = null;
            initialized = false;
            lastToken = 0;
            loaded.Clear();
            HostAdAvailable = false;
            HostCalls.Clear();
        }
    }
}
