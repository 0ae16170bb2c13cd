/*
 * Keeps the heart count in SaveGame storage, capped at the number of heart Animators, and plays
 * their loose, add, normal and hide triggers to match. At zero it freezes time and shows a dialog
 * offering recovery free on early levels, for coins or for a rewarded video; each path refills
 * every heart and resumes the paused level. With the infinite-heart flag, losses spend nothing.
 */
using BayatGames.SaveGameFree;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using RTLTMPro;

public class LifeManager : MonoBehaviour
{
    public MainMenuManager mainMenuManager;
    public InAppStore InAppStore;
    public Animator[] hearts;
    public GameObject heartsFinishedDialog;
    public GameObject txtRecoverFree;
    public GameObject recoverPriceBtn;
    public RTLTextMeshPro txtRecoverPrice;
    public GameObject watchAdButton;
    public SelletixAndroidHelper selletixAndroidHelper;

    public float delayInRecoverAnimation = 0.2f;
    public float delayBeforeShowDialog = 0.7f;
    public string recoverPrice = "50";

    /// <summary>
    /// Set in Start; until then it is 0, which GetHearts also returns when nothing is saved.
    /// </summary>
    private int maxLife;

    private AnalyticsManager analyticsManager;

    private void Start()
    {
        analyticsManager = GetComponent<AnalyticsManager>();

        Initial();
    }

    void Initial()
    {
        maxLife = hearts.Length;

        UpdateLifeView();
    }

    /// <summary>
    /// Decreases the life count by 1
    /// </summary>
    public bool DecreaseLife()
    {
        int life = GetHearts();

        if (life <= 0)
        {
            return false;
        }

        // With infinite hearts the saved count stays and the top heart replays its add animation.
        if (HasInfiniteHeart() == false)
        {
            life--;
            SaveGame.Save<int>("property02", life); // save new heart count

            // The new count is the index of the heart lost: going from 3 to 2 animates hearts[2].
            hearts[life].SetTrigger("loose"); // start the animation of heart loosing

            if (life == 0)
            {
                // The dialog appears after delayBeforeShowDialog of scaled time; only then is time
                // frozen.
                StartCoroutine(ShowHeartsFinished());
            }
        }
        else
        {
            hearts[life - 1].SetTrigger("add");
        }

        return true;
    }

    public void InfiniteHeartsPurchased()
    {
        RecoverHearts(maxLife, false);
    }

    public int GetHearts()
    {
        return SaveGame.Load<int>("property02", maxLife);
    }

    public bool HasInfiniteHeart()
    {
        return SaveGame.Load<bool>("infinite_heart", false);
    }

    public void CheckIfPlayerHasHeart()
    {
        if (GetHearts() == 0)
        {
            ShowHeartsFinishedDialog();
        }
    }

    void ShowHeartsFinishedDialog()
    {
        // Restored to 1 by the close, pay and video-completed handlers.
        Time.timeScale = 0;

        if (IsOnEarlyLevels())
        {
            txtRecoverFree.SetActive(true);
            recoverPriceBtn.SetActive(false);
            watchAdButton.SetActive(false);
        }
        else
        {
            txtRecoverFree.SetActive(false);
            recoverPriceBtn.SetActive(true);
            txtRecoverPrice.text = recoverPrice;

            watchAdButton.SetActive(true);
        }

        mainMenuManager.dialogState = DialogState.NoLife;
        heartsFinishedDialog.SetActive(true);

        mainMenuManager.mainLevelManager.levels[mainMenuManager.mainLevelManager.current_level].PauseLevel();
    }

    /// <summary>
    /// Free only while fewer than 10 levels are done and current_level is below 10: 9 done on level
    /// 12 still pays.
    /// </summary>
    bool IsOnEarlyLevels()
    {
        if (SaveGame.Load<int>("lvl_done_cnt", 0) < 10 && mainMenuManager.mainLevelManager.current_level < 10)
            return true;

        return false;
    }

    IEnumerator ShowHeartsFinished()
    {
        yield return new WaitForSeconds(delayBeforeShowDialog);
        ShowHeartsFinishedDialog();
    }

    /// <summary>
    /// Recovers a specified number of hearts.
    /// </summary>
    public void RecoverHearts(int count, bool continueLevel)
    {
        // The sum is capped, so recovering 3 with 1 of 3 left saves 3.
        if (count > maxLife)
        {
            count = 0;
            return;
        }

        int life = GetHearts();
        int newLife = life + count;

        if (newLife > maxLife)
        {
            newLife = maxLife;
        }

        SaveGame.Save("property02", newLife); // save new heart count
        StartCoroutine(AnimateLifeRecover(life, newLife));

        if (continueLevel)
            mainMenuManager.mainLevelManager.levels[mainMenuManager.mainLevelManager.current_level].ContinueLevel();
    }

    /// <summary>
    /// Adds hearts oldLife to newLife - 1 one at a time with a sound each: from 1 to 3, hearts 1
    /// and 2. Real-time waits keep it running while time is frozen, and each heart is rechecked
    /// against the saved count, which is why the save comes first.
    /// </summary>
    IEnumerator AnimateLifeRecover(int oldLife, int newLife)
    {
        for (int i = 0; i < hearts.Length; i++)
        {
            if (i >= oldLife && i < newLife && i < GetHearts())
            {
                mainMenuManager.mainLevelManager.audioManager.PlaySound(mainMenuManager.mainLevelManager.audioManager.heartFill);
                hearts[i].SetTrigger("add");
                yield return new WaitForSecondsRealtime(delayInRecoverAnimation);
            }
        }
    }

    void UpdateLifeView()
    {
        int life = GetHearts(); // get saved amount

        for (int i = 0; i < hearts.Length; i++)
        {
            if (i < life)
                hearts[i].SetTrigger("normal");
            else
                hearts[i].SetTrigger("hide");
        }
    }

    public void OnDialogCloseButtonClick()
    {
        Time.timeScale = 1;
        heartsFinishedDialog.SetActive(false);
        mainMenuManager.DialogStateClosed();
        mainMenuManager.GoBackToLevelSelection();

        // int.Parse throws unless recoverPrice is an integer string.
        if (mainMenuManager.mainLevelManager.coinManager.GetCoins() < int.Parse(recoverPrice))
        {
            InAppStore.SpecialOfferPotential();
        }
    }

    public void OnPayAndRecoverButtonClick()
    {
        // Early levels skip the charge and log a gift; if UseCoin fails, the dialog stays open.
        if (IsOnEarlyLevels() == false)
        {
            if (mainMenuManager.mainLevelManager.coinManager.UseCoin(int.Parse(recoverPrice), true))
            {
                analyticsManager.ResourcesStatus(true, ResourceCurrency.heart, maxLife, ResourceType.recover_hearts, "recoverHearts");
                analyticsManager.ResourcesStatus(false, ResourceCurrency.coin, int.Parse(recoverPrice), ResourceType.recover_hearts, "recoverHearts");
            }
            else
                return;
        }
        else
        {
            analyticsManager.ResourcesStatus(true, ResourceCurrency.heart, maxLife, ResourceType.gift, "recoverHeartsEarlyLevels");
        }

        RecoverHearts(maxLife, true);

        Time.timeScale = 1;
        heartsFinishedDialog.SetActive(false);
        mainMenuManager.DialogStateClosed();
    }

    public void OnWatchAdButtonClick()
    {
        mainMenuManager.isWatchingAds = true;
        // On failure one of two toasts appears, chosen by whether the player is online.
        if (mainMenuManager.adManager.ShowVideo(true, OnVideoAdCompeleted, OnVideoAdCancelled) == false)
        {
            mainMenuManager.isWatchingAds = false;
            if (selletixAndroidHelper.IsPlayerOnline())
                selletixAndroidHelper.ToastMessage("الان تبلیغ نداریم، چند ثانیه دیگه بیا", ToastLength.length_long);
            else
                selletixAndroidHelper.ToastMessage("اینترنت وصل نیست", ToastLength.length_short);
        }
    }

    void OnVideoAdCompeleted(AdNetwork adNetwork)
    {
        mainMenuManager.isWatchingAds = false;
        RecoverHearts(maxLife, true);

        Time.timeScale = 1;
        heartsFinishedDialog.SetActive(false);
        mainMenuManager.DialogStateClosed();

        mainMenuManager.adManager.RequestVideo(true);

        analyticsManager.ResourcesStatus(true, ResourceCurrency.heart, maxLife, ResourceType.watchAd, "recoverHearts");
        analyticsManager.UserWatchAd("recoverHearts");
        analyticsManager.UserWatchAd_adNetwork(adNetwork);
    }

    void OnVideoAdCancelled()
    {
        // The dialog stays open after a cancelled video.
        mainMenuManager.isWatchingAds = false;
        mainMenuManager.adManager.RequestVideo(true);
    }
}
