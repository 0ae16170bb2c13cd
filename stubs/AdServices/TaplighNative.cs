// Stand-in for the Tapligh native (banner) ad SDK: a load answers through the listeners the game
// sets, on the next frame of the engine, with an ad whose title, description and icon
// TaplighNativeObject puts into the game's text and image. Whether an ad is available is the host's
// setting (off by default), so a load answers NO_AD_READY unless a test or the start turns ads on.
using System;
using System.Collections.Generic;
using RTLTMPro;
using UnityEngine;
using UnityEngine.UI;

namespace TaplighNative
{
    public enum BannerAspectRatio { AR1x1 }

    public enum NativeLoadErrorStatus
    {
        NO_INTERNET_ACCSSES, APP_NOT_FOUND, AD_UNIT_DISABLED, AD_UNIT_NOT_FOUND, INTERNAL_ERROR, NO_AD_READY,
        AD_UNIT_NOT_READY, IN_PROCESS
    }

    public class NativeAdContent
    {
        public string token;
        public string title;
        public string description;
        public Sprite icon;
    }

    public class TaplighNativeAd
    {
        public NativeAdContent nAd;
    }

    public class TaplighNativeObject
    {
        public void SetTitle(TaplighNativeAd ad, RTLTextMeshPro text)
        {
            text.text = ad.nAd.title;
        }

        public void SetDescription(TaplighNativeAd ad, RTLTextMeshPro text)
        {
            text.text = ad.nAd.description;
        }

        public void SetIcon(TaplighNativeAd ad, Image image)
        {
            image.sprite = ad.nAd.icon;
        }
    }

    public static class Native
    {
        public static Action<TaplighNativeAd, string> OnAdLoadedListener;
        public static Action<NativeLoadErrorStatus, string> OnLoadErrorListener;

        static int lastToken;

        public static void Initialize(string key)
        {
            HostCalls.Add("Initialize " + key);
        }

        public static void SetRatio(BannerAspectRatio ratio)
        {
        }

        // Loads one ad (the stand-in does not refresh it every refreshSeconds).
        public static void RefreshLoad(string unit, int count, int type, int refreshSeconds)
        {
            HostCalls.Add("RefreshLoad " + unit);
            Host.RunNextFrame(() =>
            {
                if (!HostAdAvailable)
                {
                    OnLoadErrorListener?.Invoke(NativeLoadErrorStatus.NO_AD_READY, unit);
                    return;
                }
                var content = new NativeAdContent
                {
                    token = "native" + ++lastToken, title = "Ad title", description = "Ad description", icon = new Sprite("ad icon")
                };
                OnAdLoadedListener?.Invoke(new TaplighNativeAd { nAd = content }, unit);
            });
        }

        public static void OnAdClick(string token)
        {
            HostCalls.Add("OnAdClick " + token);
        }

        // ---- Host part, not the package's API ----

        // Whether the ad network has a banner to give. Off by default.
        public static bool HostAdAvailable;
        // The calls the game made, e.g. "OnAdClick <token>".
        public static readonly List<string> HostCalls = new List<string>();

        public static void HostReset()
        {
            OnAdLoadedListener = null;
            OnLoadErrorListener = null;
            lastToken = 0;
            HostAdAvailable = false;
            HostCalls.Clear();
        }
    }
}
