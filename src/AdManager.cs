/*
 * Picks one of three ad networks for video ads by a score kept in per-network arrays, then
 * requests and shows videos and banners through the Tapligh and TapsellPlus SDKs. RequestVideo
 * chooses a network with GetBestVideoAdNetwork and stores it in selectedVideoAd, and ShowVideo
 * must come after it because it uses that stored choice. SDK callbacks go to OnRequestVideoFailed,
 * OnShowVideoFailed and OnVideoShowed, which add fail points or show counts to the arrays, so
 * later picks move away from networks that keep failing. Public video and banner calls reach an
 * SDK only on Android, and banners follow the main menu state. The DEEMA entry takes part in
 * scoring, but no request or show path for it calls an SDK.
 */
using System.Collections.Generic;
using UnityEngine;
using Tapligh;
using TaplighNative;
using RTLTMPro;
using System;
using UnityEngine.UI;
using TapsellPlusSDK;

/// <summary>
/// Enum values are not array indices: NONE is 0 and DEEMA is 1, while the arrays use 0 for deema, 1
/// for tapligh and 2 for tplus, so code maps between them with switch statements.
/// </summary>
public enum AdNetwork
{
    NONE,
    DEEMA,
    TAPLIGH,
    TPLUS
}

public class AdManager : MonoBehaviour
{
    /// <summary>
    /// Read for menuState, which decides whether a loaded banner is shown or hidden.
    /// </summary>
    public MainMenuManager mainMenuManager;
    public AnalyticsManager analyticsManager;
    /// <summary>
    /// IsPlayerOnline gates every failure penalty and the Tapligh video initialization.
    /// </summary>
    public SelletixAndroidHelper selletixAndroidHelper;
    public GameObject bannerAdGameobject;

    [Header("UI Banner")]
    public Image bannerAdImage;
    public RTLTextMeshPro bannerAdTitle;
    public RTLTextMeshPro bannerAdDescription;
    public Image bannerAdIcon;
    /// <summary>
    /// Its value selects which TapsellPlus zone id OnTPlusTestDropdownChanged writes.
    /// </summary>
    public Dropdown testDropdown;
    // ad network priority
    public Dropdown adNetworkDropdown;
    public InputField inputPriority;
    [Header("Settings")] // deema - tapligh - tsp
    private int[] adNetworkVideoPriority = { 0, 0, 1 };
    private int[] adNetworkBannerPriority = { 0, 0, 1 };
    /// <summary>
    /// Banner fail points per index, raised by OnShowBannerFailed.
    /// </summary>
    private int[] adNetworkBannerFailed = new int[3];
    /// <summary>
    /// Video fail points per index: each failure adds failScore, each score read takes one away,
    /// and all are reset to 0 when no network can be picked.
    /// </summary>
    private int[] adNetworkVideoFailed = new int[3];
    /// <summary>
    /// Per-index show counts, used only to break ties between equal scores.
    /// </summary>
    private int[] adNetworkVideoShowed = new int[3];
    private int TAPLIGH_INDEX = 1;
    private int TPLUS_INDEX = 2; // TapsellPlus
    /// <summary>
    /// Bonus added to any network with a positive priority, so it outranks every zero-priority
    /// network until it has collected more than 2000 fail points.
    /// </summary>
    private int maxScore = 2000;
    /// <summary>
    /// Fail points per failure; since a score read removes one, a single failure fades after five
    /// score reads.
    /// </summary>
    private int failScore = 5;


    // editor settings
    [Header("Tapligh")]
    public string TAPLIGH_KEY;
    public string TAPLIGH_Rewarded_ZONE_ID;
    public string TAPLIGH_Interstitial_ZONE_ID;
    public string TAPLIGH_Standard_Banner_ZONE_ID;

    [Header("TapsellPlus")]
    public string TAPSELL_KEY;
    public string TAPSELL_Rewarded_ZONE_ID;
    public string TAPSELL_Interstitial_ZONE_ID;
    public string TAPSELL_Standard_Banner_ZONE_ID;

    private int DEEMA_INDEX = 0;
    /// <summary>
    /// Written by RequestVideo and TestAdNetworkPriority, read by ShowVideo.
    /// </summary>
    private AdNetwork selectedVideoAd;
    /// <summary>
    /// Kept so retries after a failure request the same kind of video.
    /// </summary>
    private bool isRequestedVideoRewarded;
    /// <summary>
    /// Retries since the last fresh RequestVideo; OnRequestVideoFailed stops at 3.
    /// </summary>
    private int retryRequestCount;

    private bool isTaplighRewardedVideoReady;
    private bool isTaplighInterstialVideoReady;
    private bool isTaplighBannerReady;
    /// <summary>
    /// Tells the shared Tapligh load and result callbacks which of the two readiness flags to
    /// change.
    /// </summary>
    private bool isTaplighRequestedVideoRewarded;
    /// <summary>
    /// Stored at show time because the Tapligh result listeners receive no caller context.
    /// </summary>
    Action<AdNetwork> onTaplighRewardAction;
    Action onTaplighCancelAction;
    /// <summary>
    /// Passed as the last argument of Native.RefreshLoad.
    /// </summary>
    public int taplighBannerTimer = 20;
    TaplighNativeAd taplighBannerAd;
    string taplighVerifyToken = "";
    TaplighNativeObject nativeBuilder = new TaplighNativeObject();
    /// <summary>
    /// Set once InitinalizeTaplighVideo has called Reward.Initialize; completion is checked
    /// separately with Reward.IsInitializeDone.
    /// </summary>
    private bool isTaplighVideoInitialized;


    /// <summary>
    /// TapsellPlus readiness flags: set by request success callbacks and cleared by any show
    /// callback, so each show needs a new request.
    /// </summary>
    private bool isTPlusInterstialVideoReady;
    private bool isTPlusRewardedVideoReady;
    private bool isTPlusBannerReady;


    #region initialize ad

    /// <summary>
    /// Overwrites the priority slot chosen by the dropdown with the parsed input. Example: dropdown
    /// 1 and text "3" make tapligh score 2003, which beats tplus at 2001. A parse error or an index
    /// outside the array is swallowed by the catch and leaves priorities unchanged.
    /// </summary>
    public void OnChangePriorityButtonClick()
    {
        try
        {
            adNetworkVideoPriority[adNetworkDropdown.value] = int.Parse(inputPriority.text);
            Debug.Log("vid priority, deema: " + adNetworkVideoPriority[DEEMA_INDEX] + ", tapligh: " + adNetworkVideoPriority[TAPLIGH_INDEX] + ", tplus: " + adNetworkVideoPriority[TPLUS_INDEX]);
        }
        catch { }
    }

    /// <summary>
    /// Simulates a show without any SDK: picks a network, then a coin flip either counts a show or
    /// adds fail points, so score changes can be watched in the log.
    /// </summary>
    public void TestAdNetworkPriority()
    {
        // This call also lowers each fail counter by one as a side effect of scoring.
        selectedVideoAd = GetBestVideoAdNetwork();

        // test
        int random = UnityEngine.Random.Range(0, 2);
        switch (selectedVideoAd)
        {
            case AdNetwork.DEEMA:
                if (random == 1)
                {
                    adNetworkVideoShowed[DEEMA_INDEX]++;
                }
                else
                {
                    adNetworkVideoFailed[DEEMA_INDEX] += failScore;
                }
                break;

            case AdNetwork.TAPLIGH:
                if (random == 1)
                {
                    adNetworkVideoShowed[TAPLIGH_INDEX]++;
                }
                else
                {
                    adNetworkVideoFailed[TAPLIGH_INDEX] += failScore;
                }
                break;

            case AdNetwork.TPLUS:
                if (random == 1)
                {
                    adNetworkVideoShowed[TPLUS_INDEX]++;
                }
                else
                {
                    adNetworkVideoFailed[TPLUS_INDEX] += failScore;
                }
                break;
        }
    }

    /// <summary>
    /// Only TapsellPlus is initialized here; Tapligh video is initialized on its first request or
    /// show.
    /// </summary>
    void Start()
    {
        InitinalizeTapsellPlus();
    }

    /// <summary>
    /// Score is priority, plus maxScore when priority is positive, minus fail points, clamped at
    /// zero. Example: priority 1 and 10 fail points give 1 + 2000 - 10 = 1991, and the counter
    /// drops to 9. A zero or negative priority gets no bonus and ends at 0.
    /// </summary>
    int GetAdNetworkVideoScore(int adNetwork)
    {
        int sum = adNetworkVideoPriority[adNetwork];
        // if has priority, sum natural priority
        if (sum > 0)
        {
            sum += maxScore;
        }
        sum -= adNetworkVideoFailed[adNetwork];
        if (sum < 0)
        {
            sum = 0;
        }

        // Decay happens after the score is computed, so the current read still sees the full
        // penalty.
        if (adNetworkVideoFailed[adNetwork] > 0)
        {
            adNetworkVideoFailed[adNetwork]--;
        }

        return sum;
    }

    /// <summary>
    /// Returns the network with the highest score, or NONE when every score is 0. Ties are broken
    /// by subtracting each tied network's show count, so the least-shown network wins.
    /// </summary>
    AdNetwork GetBestVideoAdNetwork()
    {
        int[] scores = new int[3];
        scores[DEEMA_INDEX] = GetAdNetworkVideoScore(DEEMA_INDEX);
        scores[TAPLIGH_INDEX] = GetAdNetworkVideoScore(TAPLIGH_INDEX);
        scores[TPLUS_INDEX] = GetAdNetworkVideoScore(TPLUS_INDEX);

        Debug.Log("vid failed, deema: " + adNetworkVideoFailed[DEEMA_INDEX] + ", tapligh: " + adNetworkVideoFailed[TAPLIGH_INDEX] + ", tplus: " + adNetworkVideoFailed[TPLUS_INDEX]);
        Debug.Log("vid scores, deema: " + scores[DEEMA_INDEX] + ", tapligh: " + scores[TAPLIGH_INDEX] + ", tplus: " + scores[TPLUS_INDEX]);

        // max score
        int bestScore = 0;
        int selectedIndex = -1;
        for (int i = 0; i < scores.Length; i++)
        {
            if (scores[i] > bestScore)
            {
                bestScore = scores[i];
                selectedIndex = i;
            }
        }

        if(selectedIndex < 0)
        {
            Debug.Log("selected NONE");
            return AdNetwork.NONE;
        }

        // there are same scores!
        List<int> tiedIndexes = new List<int>();
        for (int i = 0; i < scores.Length; i++)
        {
            if (scores[i] == bestScore)
            {
                tiedIndexes.Add(i);
            }
        }

        // Only with two or more tied networks are show counts subtracted; a single leader goes
        // through unchanged.
        if (tiedIndexes.Count > 1)
        {
            // minus showed count
            for (int i = 0; i < tiedIndexes.Count; i++)
            {
                // Example: tapligh and tplus both at 2001 with 4 and 1 shows become 1997 and 2000,
                // so tplus wins.
                scores[tiedIndexes[i]] -= adNetworkVideoShowed[tiedIndexes[i]];
            }

            Debug.Log("more than one option");
            Debug.Log("vid showed, deema: " + adNetworkVideoShowed[DEEMA_INDEX] + ", tapligh: " + adNetworkVideoShowed[TAPLIGH_INDEX] + ", tplus: " + adNetworkVideoShowed[TPLUS_INDEX]);
            Debug.Log("new scores, deema: " + scores[DEEMA_INDEX] + ", tapligh: " + scores[TAPLIGH_INDEX] + ", tplus: " + scores[TPLUS_INDEX]);
        }

        // again classify
        bestScore = 0;
        selectedIndex = -1;
        for (int i = 0; i < tiedIndexes.Count; i++)
        {
            if (scores[tiedIndexes[i]] >= bestScore)
            {
                bestScore = scores[tiedIndexes[i]];
                selectedIndex = tiedIndexes[i];
            }
        }

        // Maps array index back to the enum value.
        switch (selectedIndex)
        {
            case 0:
                Debug.Log("selected DEEMA");
                return AdNetwork.DEEMA;

            case 1:
                Debug.Log("selected TAPLIGH");
                return AdNetwork.TAPLIGH;

            case 2:
                Debug.Log("selected TPLUS");
                return AdNetwork.TPLUS;
        }
        Debug.Log("selected NONE");
        return AdNetwork.NONE;
    }

    #endregion


    #region purchase

    /// <summary>
    /// Reads the saved "ad_removed" flag, which is false when nothing has been saved.
    /// </summary>
    public bool IsAdDisabledByPurchase()
    {
        return BayatGames.SaveGameFree.SaveGame.Load<bool>("ad_removed", false);
    }

    /// <summary>
    /// Only hides the banner; it does not save the removal flag.
    /// </summary>
    public void AdRemovedByPurchase()
    {
        HideBannerAd();
    }

    #endregion

    #region video ad

    /// <summary>
    /// Starts a fresh video request: resets the retry count, remembers the kind, and on Android
    /// asks the chosen network to load. DEEMA returns without a request, and NONE falls through to
    /// the counter reset below.
    /// </summary>
    public void RequestVideo(bool isRewardedVideo)
    {
        retryRequestCount = 0;
        isRequestedVideoRewarded = isRewardedVideo;
        if (Application.platform == RuntimePlatform.Android)
        {
            selectedVideoAd = GetBestVideoAdNetwork();
            switch (selectedVideoAd)
            {
                case AdNetwork.DEEMA:
                    return;

                case AdNetwork.TAPLIGH:
                    RequestTaplighVideo(isRewardedVideo);
                    return;

                case AdNetwork.TPLUS:
                    if (isRewardedVideo)
                    {
                        RequestTapsellPlusRewardedVideo();
                    }
                    else
                    {
                        RequestTapsellPlusInterstitialVideo();
                    }
                    return;

                case AdNetwork.NONE:
                    break;

                default:
                    return;
            }

            // Reached only when no network scored above 0; clearing every counter lets the next
            // pick start from the plain priorities.
            adNetworkVideoShowed[DEEMA_INDEX] = 0;
            adNetworkVideoFailed[DEEMA_INDEX] = 0;

            adNetworkVideoShowed[TAPLIGH_INDEX] = 0;
            adNetworkVideoFailed[TAPLIGH_INDEX] = 0;

            adNetworkVideoShowed[TPLUS_INDEX] = 0;
            adNetworkVideoFailed[TPLUS_INDEX] = 0;
        }
    }

    /// <summary>
    /// Shows from the network picked by the last RequestVideo and returns whether a show was
    /// started. Off Android a rewarded video grants its reward at once with NONE and returns true,
    /// and neither kind calls onCancelAction.
    /// </summary>
    public bool ShowVideo(bool isRewardedVideo, Action<AdNetwork> onRewardAction, Action onCancelAction)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            switch (selectedVideoAd)
            {
                case AdNetwork.DEEMA:
                    return false;

                case AdNetwork.TAPLIGH:
                    return ShowTaplighVideo(isRewardedVideo, onRewardAction, onCancelAction);

                case AdNetwork.TPLUS:
                    if (isRewardedVideo)
                    {
                        return ShowTapsellPlusRewardedVideo(onRewardAction, onCancelAction);
                    }
                    else
                    {
                        return ShowTapsellPlusInterstitialVideo(onRewardAction, onCancelAction);
                    }

                default:
                    return false;
            }
        }
        else
        {
            if (isRewardedVideo)
                onRewardAction?.Invoke(AdNetwork.NONE);
            return true;
        }
    }

    #endregion

    #region banner ad


    /// <summary>
    /// Both this and ShowBannerAd go through TapsellPlus; the Tapligh banner path is not reached
    /// from them.
    /// </summary>
    public void RequestBannerAd()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            ShowTapsellPlusBanner();
        }
    }

    public void HideBannerAd()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            HideTapsellPlusBanner();
        }
    }

    public void ShowBannerAd()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            ShowTapsellPlusBanner();
        }
    }
    #endregion

    #region  analytic listener

    /// <summary>
    /// Adds fail points for a failed load and, when retry is set, requests again up to three times.
    /// Offline failures return early, so they neither penalize a network nor retry. A retry may
    /// pick another network because this one just lost points.
    /// </summary>
    void OnRequestVideoFailed(AdNetwork adNetwork, bool retry)
    {
        if (!selletixAndroidHelper.IsPlayerOnline())
            return;

        switch (adNetwork)
        {
            case AdNetwork.DEEMA:
                adNetworkVideoFailed[DEEMA_INDEX] += failScore;
                break;

            case AdNetwork.TAPLIGH:
                adNetworkVideoFailed[TAPLIGH_INDEX] += failScore;
                break;
            case AdNetwork.TPLUS:
                adNetworkVideoFailed[TPLUS_INDEX] += failScore;
                break;
        }

        // retry video adnetwork
        if (retry)
        {
            // Example: the first failure sees count 0, retries, and leaves the count at 1; after
            // the third retry the count is 3 and later failures stop retrying.
            if (retryRequestCount < 3)
            {
                // RequestVideo starts a fresh count, so the retry's count is set after it.
                int count = retryRequestCount + 1;
                RequestVideo(isRequestedVideoRewarded);
                retryRequestCount = count;
            }
        }
    }

    /// <summary>
    /// Adds fail points and starts a new request of the remembered kind, which also resets the
    /// retry count. Returns early when offline.
    /// </summary>
    void OnShowVideoFailed(AdNetwork adNetwork)
    {
        if (!selletixAndroidHelper.IsPlayerOnline())
            return;

        switch (adNetwork)
        {
            case AdNetwork.DEEMA:
                adNetworkVideoFailed[DEEMA_INDEX] += failScore;
                break;

            case AdNetwork.TAPLIGH:
                adNetworkVideoFailed[TAPLIGH_INDEX] += failScore;
                break;
            case AdNetwork.TPLUS:
                adNetworkVideoFailed[TPLUS_INDEX] += failScore;
                break;
        }

        RequestVideo(isRequestedVideoRewarded);
    }

    /// <summary>
    /// Banner failures only add fail points; no retry starts here.
    /// </summary>
    void OnShowBannerFailed(AdNetwork adNetwork)
    {
        if (!selletixAndroidHelper.IsPlayerOnline())
            return;

        switch (adNetwork)
        {
            case AdNetwork.DEEMA:
                adNetworkBannerFailed[DEEMA_INDEX] += failScore;
                break;

            case AdNetwork.TAPLIGH:
                adNetworkBannerFailed[TAPLIGH_INDEX] += failScore;
                break;

            case AdNetwork.TPLUS:
                adNetworkBannerFailed[TPLUS_INDEX] += failScore;
                break;
        }
    }

    /// <summary>
    /// Counts successful shows so tie-breaking favors less-shown networks.
    /// </summary>
    void OnVideoShowed(AdNetwork adNetwork)
    {
        switch (adNetwork)
        {
            case AdNetwork.DEEMA:
                adNetworkVideoShowed[DEEMA_INDEX]++;
                break;

            case AdNetwork.TAPLIGH:
                adNetworkVideoShowed[TAPLIGH_INDEX]++;
                break;

            case AdNetwork.TPLUS:
                adNetworkVideoShowed[TPLUS_INDEX]++;
                break;
        }
    }

    #endregion


    #region tapligh video
    /// <summary>
    /// Initialization is skipped offline, leaving the flag false so the next request or show tries
    /// again.
    /// </summary>
    void InitinalizeTaplighVideo()
    {
        if (!selletixAndroidHelper.IsPlayerOnline())
            return;

        Reward.Initialize(TAPLIGH_KEY, false);
        isTaplighVideoInitialized = true;
    }

    void InitinalizeTaplighBanner()
    {
        Native.Initialize(TAPLIGH_KEY);
    }

    /// <summary>
    /// When not yet initialized, the attempt is counted as a show failure (which adds fail points
    /// and starts a new RequestVideo) and initialization starts afterwards.
    /// </summary>
    void RequestTaplighVideo(bool isRewardedVideo)
    {
        if(!isTaplighVideoInitialized)
        {
            OnShowVideoFailed(AdNetwork.TAPLIGH);
            InitinalizeTaplighVideo();
            return;
        }

        // Initialization has started but not finished: counted as a load failure without retry.
        if (!Reward.IsInitializeDone())
        {
            Debug.Log("Tapligh not initialized.");
            OnRequestVideoFailed(AdNetwork.TAPLIGH, false);
            return;
        }

        string zoneId = TAPLIGH_Rewarded_ZONE_ID;

        if (!isRewardedVideo)
        {
            zoneId = TAPLIGH_Interstitial_ZONE_ID;
        }
        // Set before loading so the ready and error callbacks update the right flag.
        isTaplighRequestedVideoRewarded = isRewardedVideo;
        // Listeners are assigned before LoadAd so the callbacks for this load reach these methods.
        Reward.OnLoadReadyListener = OnTaplighVideoAdReady;
        Reward.OnLoadErrorListener = OnTaplighVideoLoadError;
        Reward.LoadAd(zoneId);
    }

    /// <summary>
    /// Stores the verify token and marks the requested kind ready.
    /// </summary>
    void OnTaplighVideoAdReady(string unit, string token)
    {
        Debug.Log("Unity3D Controller: On Ad Ready: VERIFY TOKEN "
            + "[" + token + "] " + "& UNIT " + "[" + unit + "]");
        taplighVerifyToken = token;

        if (isTaplighRequestedVideoRewarded)
        {
            isTaplighRewardedVideoReady = true;
        }
        else
        {
            isTaplighInterstialVideoReady = true;
        }
    }

    /// <summary>
    /// Clears readiness, maps the error to text for the log only, and counts a load failure with
    /// retry. An error not listed leaves result null in the log.
    /// </summary>
    void OnTaplighVideoLoadError(string unit, LoadErrorStatus error)
    {
        string result = null;
        if (isTaplighRequestedVideoRewarded)
        {
            isTaplighRewardedVideoReady = false;
        }
        else
        {
            isTaplighInterstialVideoReady = false;
        }
        switch (error)
        {
            case LoadErrorStatus.NO_INTERNET_ACCSSES:
                result = "NO INTERNET ACCSSES";
                break;
            case LoadErrorStatus.APP_NOT_FOUND:
                result = "APP NOT FOUND";
                break;
            case LoadErrorStatus.AD_UNIT_DISABLED:
                result = "AD UNIT DISABLED";
                break;
            case LoadErrorStatus.AD_UNIT_NOT_FOUND:
                result = "AD UNIT NOT FOUND";
                break;
            case LoadErrorStatus.AD_UNIT_NOT_READY:
                result = "AD UNIT NOT READY";
                break;
            case LoadErrorStatus.INTERNAL_ERROR:
                result = "INTERNAL ERROR";
                break;
            case LoadErrorStatus.NO_AD_READY:
                result = "NO AD READY";
                break;
        }

        OnRequestVideoFailed(AdNetwork.TAPLIGH, true);

        Debug.Log("Unity3D Controller: On Load Error: UNIT " + "[" + unit + "]");
        Debug.Log("On Load Error : " + result);
    }

    /// <summary>
    /// True only when the readiness flag for the requested kind is set.
    /// </summary>
    private bool IsTaplighVideoAvailable(bool isRewardedVideo)
    {
        if (isRewardedVideo && !isTaplighRewardedVideoReady || !isRewardedVideo && !isTaplighInterstialVideoReady)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Three checks (initialized flag, SDK init done, ad ready) each count as a show failure and
    /// return false. Otherwise the caller's actions are stored, result listeners are set, and the
    /// ad is shown.
    /// </summary>
    private bool ShowTaplighVideo(bool isRewardedVideo, Action<AdNetwork> onRewardAction, Action onCancelAction)
    {

        if (!isTaplighVideoInitialized)
        {
            OnShowVideoFailed(AdNetwork.TAPLIGH);
            InitinalizeTaplighVideo();
            return false;
        }

        if (!Reward.IsInitializeDone())
        {
            Debug.Log("Tapligh not initialized.");
            OnShowVideoFailed(AdNetwork.TAPLIGH);
            return false;
        }

        if (isRewardedVideo && !isTaplighRewardedVideoReady || !isRewardedVideo && !isTaplighInterstialVideoReady)
        {
            OnShowVideoFailed(AdNetwork.TAPLIGH);
            return false;
        }

        string zoneId = TAPLIGH_Rewarded_ZONE_ID;

        if (!isRewardedVideo)
        {
            zoneId = TAPLIGH_Interstitial_ZONE_ID;
        }
        onTaplighCancelAction = onCancelAction;
        onTaplighRewardAction = onRewardAction;
        Reward.OnAdListener = OnTaplighVideoAdResult;
        Reward.OnRewardReadyListener = OnTaplighRewardReady;
        Reward.ShowAd(zoneId);

        // The show is counted as soon as ShowAd is called, before any result callback arrives.
        OnVideoShowed(AdNetwork.TAPLIGH);

        return true;
    }

    /// <summary>
    /// Failure results add fail points and start a new request. Every result, including a full
    /// view, clears the readiness flag and invokes the cancel action; the reward itself arrives
    /// separately through OnTaplighRewardReady.
    /// </summary>
    void OnTaplighVideoAdResult(AdResult result, string token)
    {
        string verify = null;
        switch (result)
        {
            case AdResult.NO_INTERNET_ACSSES:
                verify = "NO INTERNET ACSSES";
                OnShowVideoFailed(AdNetwork.TAPLIGH);
                break;
            case AdResult.BAD_TOKEN_USED:
                verify = "BAD TOKEN USED";
                OnShowVideoFailed(AdNetwork.TAPLIGH);
                break;
            case AdResult.NO_AD_READY:
                verify = "NO AD READY";
                OnShowVideoFailed(AdNetwork.TAPLIGH);
                break;
            case AdResult.INTERNAL_ERROR:
                verify = "INTERNAL ERROR";
                OnShowVideoFailed(AdNetwork.TAPLIGH);
                break;
            case AdResult.TOKEN_EXPIRED:
                verify = "TOKEN EXPIRED";
                OnShowVideoFailed(AdNetwork.TAPLIGH);
                break;
            case AdResult.AD_CLICKED:
                verify = "AD CLICKED";
                break;
            case AdResult.AD_IMAGE_CLOSED:
                verify = "AD IMAGE CLOSED";
                break;
            case AdResult.AD_VIDEO_CLOSED_AFTER_FULL_VIEW:
                verify = "AD VIDEO CLOSED AFTER FULL VIEW";
                break;
            case AdResult.AD_VIDEO_CLOSED_ON_VIEW:
                verify = "AD VIDEO CLOSED ON VIEW";
                break;
            case AdResult.SKIP_AND_CLICKED:
                verify = "SKIP AND CLICKED";
                break;
            case AdResult.SKIP_AND_CLOSED:
                verify = "SKIP AND CLOSED";
                break;
        }
        if (isTaplighRequestedVideoRewarded)
        {
            isTaplighRewardedVideoReady = false;
        }
        else
        {
            isTaplighInterstialVideoReady = false;
        }
        Debug.Log("Ad Result : " + verify);

        onTaplighCancelAction?.Invoke();
    }

    /// <summary>
    /// The reward is passed on and reported to analytics only when the last Tapligh request was for
    /// a rewarded video.
    /// </summary>
    void OnTaplighRewardReady(string reward)
    {
        Debug.Log("Reward : " + reward);

        if (isTaplighRequestedVideoRewarded)
        {
            onTaplighRewardAction?.Invoke(AdNetwork.TAPLIGH);

            analyticsManager.UserWatchAd_adNetwork(AdNetwork.TAPLIGH);
        }
    }


    /// <summary>
    /// Maps the token check result to text and logs it; no state changes.
    /// </summary>
    void OnTaplighVerifyListener(TokenResult tokenResult)
    {
        string verify = null;
        switch (tokenResult)
        {
            case TokenResult.INTERNAL_ERROR:
                verify = "ENTERNAL ERRROR";
                break;
            case TokenResult.NOT_USED:
                verify = "NOT USED";
                break;
            case TokenResult.SUCCESS:
                verify = "SUCCESS";
                break;
            case TokenResult.TOKEN_EXPIRED:
                verify = "TOKEN EXPIRED";
                break;
            case TokenResult.TOKEN_NOT_FOUND:
                verify = "TOKEN NOT FOUND";
                break;

        }
        Debug.Log("Token Verify : " + verify);
    }

    #endregion

    #region TAPLIGH Native Ad

    /// <summary>
    /// Ratio and listeners are set before RefreshLoad so the load reports to the handlers below;
    /// the numeric arguments are passed as given.
    /// </summary>
    void RequestTaplighBannerAd()
    {
        Native.SetRatio(BannerAspectRatio.AR1x1);
        Native.OnAdLoadedListener = OnTaplighBannerLoaded;
        Native.OnLoadErrorListener = OnTaplighBannerLoadError;
        Native.RefreshLoad(TAPLIGH_Standard_Banner_ZONE_ID, 1, 0, taplighBannerTimer);
    }

    /// <summary>
    /// Keeps the loaded ad and shows it at once unless the main menu is in its initial state.
    /// </summary>
    void OnTaplighBannerLoaded(TaplighNativeAd ad, string unit)
    {
        isTaplighBannerReady = true;
        taplighBannerAd = ad;

        if (mainMenuManager.menuState != MenuState.INITIAL_MENU)
        {
            ShowTaplighBannerAd();
        }
    }

    /// <summary>
    /// Logs the mapped error, counts a banner failure, and clears readiness so the next show
    /// requests again.
    /// </summary>
    void OnTaplighBannerLoadError(NativeLoadErrorStatus error, string unit)
    {
        Debug.Log("Controller Unity3D: Load Error " + error + " in unit " + unit);
        string result = "On Load Error : ";
        switch (error)
        {
            case NativeLoadErrorStatus.NO_INTERNET_ACCSSES:
                result += "No Internet Access";
                break;
            case NativeLoadErrorStatus.APP_NOT_FOUND:
                result += "App Not Found";
                break;
            case NativeLoadErrorStatus.AD_UNIT_DISABLED:
                result += "Ad Unit Disabled";
                break;
            case NativeLoadErrorStatus.AD_UNIT_NOT_FOUND:
                result += "Ad Unit Not Found";
                break;
            case NativeLoadErrorStatus.INTERNAL_ERROR:
                result += "Internal Error";
                break;
            case NativeLoadErrorStatus.NO_AD_READY:
                result += "No Ad Ready";
                break;
            case NativeLoadErrorStatus.AD_UNIT_NOT_READY:
                result += "Ad Unit Not Ready";
                break;
            case NativeLoadErrorStatus.IN_PROCESS:
                result += "In Process";
                break;
        }
        OnShowBannerFailed(AdNetwork.TAPLIGH);
        isTaplighBannerReady = false;
        Debug.Log(result);
    }

    /// <summary>
    /// Forwards the click with the token of the ad stored by OnTaplighBannerLoaded.
    /// </summary>
    public void OnTaplighBannerClick()
    {
        Native.OnAdClick(taplighBannerAd.nAd.token);
    }
    
    void HideTaplighBannerAd()
    {
        bannerAdGameobject.SetActive(false);
    }

    /// <summary>
    /// Fills the banner UI when an ad is ready, otherwise requests one; the load callback then
    /// calls this method again.
    /// </summary>
    void ShowTaplighBannerAd()
    {
        if (isTaplighBannerReady)
        {
            bannerAdGameobject.SetActive(true);
            nativeBuilder.SetTitle(taplighBannerAd, bannerAdTitle);
            nativeBuilder.SetDescription(taplighBannerAd, bannerAdDescription);
            nativeBuilder.SetIcon(taplighBannerAd, bannerAdIcon);
        }
        else
        {
            RequestTaplighBannerAd();
        }
    }
    #endregion


    #region tapsell plus

    void InitinalizeTapsellPlus()
    {
        TapsellPlus.initialize(TAPSELL_KEY);
    }

    /// <summary>
    /// A success marks the rewarded zone ready; an error clears it and counts a load failure with
    /// retry.
    /// </summary>
    void RequestTapsellPlusRewardedVideo()
    {
        TapsellPlus.requestRewardedVideo(TAPSELL_Rewarded_ZONE_ID, (zoneId) =>
        {
            isTPlusRewardedVideoReady = true;
            Debug.Log("on response " + zoneId);

        }, (error) =>
        {
            isTPlusRewardedVideoReady = false;
            Debug.Log("Error " + error.message);
            OnRequestVideoFailed(AdNetwork.TPLUS, true);
        });
    }

    /// <summary>
    /// When nothing is loaded, invokes cancel, counts a show failure (starting a new request) and
    /// returns false. Otherwise returns true at once and results come later through the callbacks
    /// below, each of which clears readiness. Close invokes cancel, so cancel can follow a reward.
    /// </summary>
    bool ShowTapsellPlusRewardedVideo(Action<AdNetwork> onRewardAction, Action onCancelAction)
    {
        if (!isTPlusRewardedVideoReady)
        {
            onCancelAction?.Invoke();
            OnShowVideoFailed(AdNetwork.TPLUS);
            return false;
        }

        TapsellPlus.showAd(TAPSELL_Rewarded_ZONE_ID, (zoneId) =>
        {
            isTPlusRewardedVideoReady = false;
            Debug.Log("onOpenAd " + zoneId);
            // Rewarded shows are counted when the ad opens.
            OnVideoShowed(AdNetwork.TPLUS);
        }, (zoneId) =>
        {
            isTPlusRewardedVideoReady = false;
            Debug.Log("onCloseAd " + zoneId);
            onCancelAction?.Invoke();

        }, (zoneId) =>
        {
            isTPlusRewardedVideoReady = false;
            Debug.Log("onReward " + zoneId);
            onRewardAction?.Invoke(AdNetwork.TPLUS);

        }, (TapsellError error) =>
        {
            isTPlusRewardedVideoReady = false;
            Debug.Log("onError " + error.message);
            onCancelAction?.Invoke();
            OnShowVideoFailed(AdNetwork.TPLUS);
        });

        return true;
    }

    /// <summary>
    /// Same flow as the rewarded request, for the interstitial zone.
    /// </summary>
    void RequestTapsellPlusInterstitialVideo()
    {
        TapsellPlus.requestInterstitial(TAPSELL_Interstitial_ZONE_ID, (zoneId) =>
        {
            isTPlusInterstialVideoReady = true;
            Debug.Log("on response " + zoneId);

        }, (error) =>
        {
            isTPlusInterstialVideoReady = false;
            Debug.Log("Error " + error.message);
            OnRequestVideoFailed(AdNetwork.TPLUS, true);
        });
    }

    /// <summary>
    /// Same flow as the rewarded show, except the open callback does not count a show, and onReward
    /// still invokes the reward action if the SDK calls it.
    /// </summary>
    bool ShowTapsellPlusInterstitialVideo(Action<AdNetwork> onRewardAction, Action onCancelAction)
    {
        if (!isTPlusInterstialVideoReady)
        {
            onCancelAction?.Invoke();
            OnShowVideoFailed(AdNetwork.TPLUS);
            return false;
        }

        TapsellPlus.showAd(TAPSELL_Interstitial_ZONE_ID, (zoneId) =>
        {
            isTPlusInterstialVideoReady = false;
            Debug.Log("onOpenAd " + zoneId);
        }, (zoneId) =>
        {
            isTPlusInterstialVideoReady = false;
            Debug.Log("onCloseAd " + zoneId);
            onCancelAction?.Invoke();

        }, (zoneId) =>
        {
            isTPlusInterstialVideoReady = false;
            Debug.Log("onReward " + zoneId);
            onRewardAction?.Invoke(AdNetwork.TPLUS);

        }, (TapsellError error) =>
        {
            isTPlusInterstialVideoReady = false;
            Debug.Log("onError " + error.message);
            onCancelAction?.Invoke();
            OnShowVideoFailed(AdNetwork.TPLUS);
        });

        return true;
    }

    /// <summary>
    /// Shows a banner in the standard zone with the arguments as given. On success it is hidden
    /// again at once when the main menu is in its initial state; an error counts a banner failure.
    /// </summary>
    void ShowTapsellPlusBanner()
    {
        TapsellPlus.showBannerAd(TAPSELL_Standard_Banner_ZONE_ID, 1, 2, 5,  (zoneId) =>
        {
            Debug.Log("on response " + zoneId);
            isTPlusBannerReady = true;
            if (mainMenuManager.menuState == MenuState.INITIAL_MENU)
            {
                HideTapsellPlusBanner();
            }

        }, (error) =>
        {
            isTPlusBannerReady = false;
            Debug.Log("Error " + error.message);
            OnShowBannerFailed(AdNetwork.TPLUS);
        });
    }

    /// <summary>
    /// An exception from hideBanner is caught so only its stack trace is logged.
    /// </summary>
    void HideTapsellPlusBanner()
    {
        try
        {
            TapsellPlus.hideBanner();
        }
        catch (Exception ex)
        {
            Debug.Log(ex.StackTrace);
        }
    }

    /// <summary>
    /// Replaces a TapsellPlus zone id based on the test dropdown; values outside 0 to 10 change
    /// nothing, and a new id is used from the next request or show on.
    /// </summary>
    public void OnTPlusTestDropdownChanged()
    {
        switch (testDropdown.value)
        {
            case 0:
                TAPSELL_Rewarded_ZONE_ID = "YOUR_TAPSELL_ZONE_ID_0";
                break;
            case 1:
                TAPSELL_Standard_Banner_ZONE_ID = "YOUR_TAPSELL_ZONE_ID_1";
                break;
            case 2:
                TAPSELL_Rewarded_ZONE_ID = "YOUR_TAPSELL_ZONE_ID_2";
                break;
            case 3:
                TAPSELL_Standard_Banner_ZONE_ID = "YOUR_TAPSELL_ZONE_ID_3";
                break;
            case 4:
                TAPSELL_Rewarded_ZONE_ID = "YOUR_TAPSELL_ZONE_ID_4";
                break;
            case 5:
                TAPSELL_Rewarded_ZONE_ID = "YOUR_TAPSELL_ZONE_ID_5";
                break;
            case 6:
                TAPSELL_Rewarded_ZONE_ID = "YOUR_TAPSELL_ZONE_ID_6";
                break;
            case 7:
                TAPSELL_Rewarded_ZONE_ID = "YOUR_TAPSELL_ZONE_ID_7";
                break;
            case 8:
                TAPSELL_Rewarded_ZONE_ID = "YOUR_TAPSELL_ZONE_ID_8";
                break;
            case 9:
                TAPSELL_Standard_Banner_ZONE_ID = "YOUR_TAPSELL_ZONE_ID_9";
                break;
            case 10:
                TAPSELL_Rewarded_ZONE_ID = "YOUR_TAPSELL_ZONE_ID_10";
                break;
        }
    }

    #endregion

}
