using UnityEngine;
using BayatGames.SaveGameFree;

/// <summary>
/// The spins the player has earned are stored under "available_spin".
/// </summary>
public class SpinWheelManager : MonoBehaviour
{
    public GameObject spinWheel;
    public AdManager adManager;

    public void AddAvailableSpin()
    {
        SaveGame.Save<int>("available_spin", GetAvailableSpin() + 1);
    }

    public int GetAvailableSpin()
    {
        return SaveGame.Load<int>("available_spin", 0);
    }

    /// <summary>
    /// Shows the wheel. With showAd, a video ad plays first unless ads were removed.
    /// </summary>
    public void OnSpinWheelOpen(bool showAd)
    {
        if (showAd && !adManager.IsAdDisabledByPurchase())
            adManager.ShowVideo(false, null, null);

        spinWheel.SetActive(true);
    }
}
