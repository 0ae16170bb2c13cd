using UnityEngine;

/// <summary>
/// The free coin is earned by watching a video ad, so it is offered only when the player is online.
/// </summary>
public class FreeCoinManager : MonoBehaviour
{
    public GameObject inGameFreeCoin;
    public AdManager adManager;
    public SelletixAndroidHelper selletixAndroidHelper;

    public bool IsFreeCoinReady()
    {
        return selletixAndroidHelper.IsPlayerOnline();
    }

    /// <summary>
    /// While the free coin is shown, asks the ad networks for a rewarded video, so one is loaded
    /// when the coin is tapped.
    /// </summary>
    public void GetOnlineAdSettings()
    {
        if (inGameFreeCoin.activeSelf && selletixAndroidHelper.IsPlayerOnline())
            adManager.RequestVideo(true);
    }
}
