using UnityEngine;

/// <summary>
/// Reports game events. No analytics service is in the game, so each event is one log line.
/// </summary>
public class AnalyticsManager : MonoBehaviour
{
    public void CustomEvent(string eventName)
    {
        Debug.Log("Analytics: " + eventName);
    }

    /// <summary>
    /// firstTime is true when the level had not been finished before.
    /// </summary>
    public void LevelStarted(string levelNumber, bool firstTime)
    {
        Debug.Log("Analytics: level " + levelNumber + " started, first time: " + firstTime);
    }

    public void LevelFinished(string levelNumber, bool firstTime)
    {
        Debug.Log("Analytics: level " + levelNumber + " finished, first time: " + firstTime);
    }

    public void WrongAnswer(string levelNumber)
    {
        Debug.Log("Analytics: wrong answer in level " + levelNumber);
    }

    public void RestartButtonClicked()
    {
        Debug.Log("Analytics: level restarted");
    }

    /// <summary>
    /// gained is true when the player gets the resource and false when it is spent or lost.
    /// </summary>
    public void ResourcesStatus(bool gained, ResourceCurrency currency, int amount, ResourceType type, string itemId)
    {
        Debug.Log("Analytics: " + (gained ? "gained " : "spent ") + amount + " " + currency + " (" + type + ", " + itemId + ")");
    }

    public void UserWatchAd(string placement)
    {
        Debug.Log("Analytics: ad watched for " + placement);
    }

    public void UserWatchAd_adNetwork(AdNetwork adNetwork)
    {
        Debug.Log("Analytics: ad watched on " + adNetwork);
    }
}
