/*
 * Awards a one-time 100-coin prize when the scratch card is finished. A saved flag tells whether
 * the prize was already given. The level then ends two seconds later, showing the answer-reason
 * screen only on the first award.
 */
using UnityEngine;
using System.Collections;
using BayatGames.SaveGameFree;

public class Level_010_manager : Level
{

    public GameObject prizeCoin;
    public GameObject tanxForPlaying;
    private CoinManager coinManager;
    private AudioManager audioManager;

    /// <summary>
    /// Caches the coin and audio managers; OnLevelDone depends on these being set first.
    /// </summary>
    public override void StartLevel()
    {
        base.StartLevel();
        coinManager = mainLevelManager.GetComponent<CoinManager>();
        audioManager = mainLevelManager.audioManager;
    }

    public void OnLevelDone()
    {
        bool gotCoinPrize = SaveGame.Load<bool>("GotCoinPrize");
        if (gotCoinPrize)
        {

            tanxForPlaying.SetActive(true);
        }
        else
        {
            prizeCoin.SetActive(true);
            coinManager.AddCoin(100);
            // Saved right after granting, so a later replay takes the thank-you branch instead.
            SaveGame.Save("GotCoinPrize", true);
            audioManager.PlaySound(audioManager.coinCollectSFX);
            mainLevelManager.GetComponent<AnalyticsManager>().ResourcesStatus(true, ResourceCurrency.coin, 100, ResourceType.gift, "level10gift");
        }
        StartCoroutine(LevelFinished(gotCoinPrize));
    }

    IEnumerator LevelFinished(bool gotCoinPrize)
    {
        yield return new WaitForSeconds(2);
        // Repeat players skip the reason screen and finish directly.
        if (gotCoinPrize)
        {
            mainLevelManager.LevelFinished(true);
        }
        else
        {
            mainLevelManager.LevelFinished(false, ShowAnswerReason());
        }
    }

    protected override IEnumerator ShowAnswerReason()
    {
        reason.SetActive(true);
        yield return null;
    }

    /// <summary>
    /// Dismissing the reason goes straight to the next level.
    /// </summary>
    public override void skipShowReason()
    {
        // level end
        mainLevelManager.LoadNextLevel();
    }
}
