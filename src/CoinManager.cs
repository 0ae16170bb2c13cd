using System.Collections;
using System.Globalization;
using UnityEngine;
using BayatGames.SaveGameFree;
using RTLTMPro;

/// <summary>
/// The coin count is stored under "property01" and shown on the HUD coin text.
/// </summary>
public class CoinManager : MonoBehaviour
{
    public RTLTextMeshPro txtCoinNumber; // the HUD text, on the object tagged "coin_number"
    public float countDuration = 0.5f;

    int shownCoins;
    Coroutine counting;

    void Start()
    {
        ShowCoins(GetCoins());
    }

    public int GetCoins()
    {
        return SaveGame.Load<int>("property01", 0);
    }

    /// <summary>
    /// With animate, the HUD counts up to the new amount; otherwise it shows it at once.
    /// </summary>
    public void AddCoin(int count, bool animate = false)
    {
        SetCoins(GetCoins() + count, animate);
    }

    /// <summary>
    /// Spends count coins. When the player has fewer, nothing is spent and it returns false.
    /// </summary>
    public bool UseCoin(int count, bool animate)
    {
        int coins = GetCoins();
        if (coins < count)
            return false;

        SetCoins(coins - count, animate);
        return true;
    }

    void SetCoins(int coins, bool animate)
    {
        SaveGame.Save<int>("property01", coins);
        if (counting != null)
            StopCoroutine(counting);

        if (animate)
            counting = StartCoroutine(CountTo(coins));
        else
            ShowCoins(coins);
    }

    /// <summary>
    /// Runs in real time, because dialogs pause the game with timeScale 0.
    /// </summary>
    IEnumerator CountTo(int coins)
    {
        int from = shownCoins;
        for (float t = 0; t < countDuration; t += Time.unscaledDeltaTime)
        {
            ShowCoins(from + (int)((coins - from) * t / countDuration));
            yield return null;
        }
        ShowCoins(coins);
    }

    void ShowCoins(int coins)
    {
        shownCoins = coins;
        txtCoinNumber.text = getPersianNumberFormat(coins);
    }

    /// <summary>
    /// The number with Persian digits (۰ to ۹); a minus sign is kept. -62 gives "-۶۲".
    /// </summary>
    public string getPersianNumberFormat(int number)
    {
        char[] chars = number.ToString(CultureInfo.InvariantCulture).ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            if (chars[i] >= '0' && chars[i] <= '9')
                chars[i] = (char)('۰' + (chars[i] - '0'));
        }
        return new string(chars);
    }
}
