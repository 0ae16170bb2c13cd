/*
 * Runs a star-rating dialog. Pressing or dragging over a star collider starts a coroutine that
 * moves the rating one star at a time toward the touched star, changing the star animators, mood
 * objects and sounds with a delay between steps. At five stars it plays a particle effect and
 * swaps the single continue button for a continue/vote pair. Continue needs at least one star: it
 * logs analytics, saves the rating to PlayerPrefs and returns to the level selector. Vote opens
 * the review page when the player is online. OnEnable resets all of this each time the dialog is
 * shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AskForVote : MonoBehaviour
{
    public AnalyticsManager analyticsManager;
    private int starsCount;
    public SelletixAndroidHelper selletixAndroidHelper;
    public float delayBetweenAnimate = 1.1f;
    /// <summary>
    /// Holds the 1-based star last targeted, or -1 when none. It stops a held press on the same
    /// star from restarting the animation every frame.
    /// </summary>
    private int lastClickedItem = -1;
    public Collider2D[] starsCollider;
    public ParticleSystem particle;
    private Coroutine animateCoroutine;
    public GameObject[] moods;
    public GameObject noAnswerNotice;
    public GameObject btnSingleContinue, btnContinueDouble, btnVoteDouble;
    public GameObject noInternetDialog;
    public MainMenuManager mainMenuManager;

    public void OpenAskForVote()
    {
        mainMenuManager.dialogState = DialogState.Vote;
        mainMenuManager.levelSelectorManager.gameObject.SetActive(false);
    }

    private void OnEnable()
    {
        foreach (var mood in moods)
        {
            mood.SetActive(false);
        }

        if (starsCount >= 0)
        {
            for (int i = 0; i < starsCollider.Length; i++)
            {
                // Every star is set back to gray before the count is zeroed, so a reopened dialog
                // starts empty.
                starsCollider[i].GetComponent<Animator>().SetTrigger("gray");
            }
        }

        starsCount = 0;
        lastClickedItem = -1;
        btnContinueDouble.SetActive(false);
        btnVoteDouble.SetActive(false);
        btnSingleContinue.SetActive(true);
    }

    void Update()
    {
        // Touches are checked on the press and on every frame while the button is held, so
        // dragging across stars changes the target.
        if (Input.GetMouseButtonDown(0))
        {
            Vector2 touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            CheckUserTouch(touchPos);
        }
        else if (Input.GetMouseButton(0))
        {
            Vector2 touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            CheckUserTouch(touchPos);
        }
    }

    public void CheckUserTouch(Vector2 touchPos)
    {
        Collider2D collision = Physics2D.OverlapPoint(touchPos);
        //apply animation if wa have a hit
        if (collision != null)
        {
            int j = 0;
            foreach (var col in starsCollider)
            {
                if (collision == col)
                {
                    // The position is 1-based: the third collider in the array gives position 3.
                    int position = j + 1;

                    // Nothing is restarted when the rating already equals the touched star, or
                    // when that star started the current animation.
                    if (starsCount == position) break;

                    if (lastClickedItem == position)
                    {
                        break;
                    }

                    lastClickedItem = position;

                    // Only one animation runs at a time. Because starsCount changes on each step,
                    // a new coroutine continues from the partly reached count.
                    if (animateCoroutine != null) StopCoroutine(animateCoroutine);
                    animateCoroutine = StartCoroutine(AnimateStars(position));

                    break;
                }
                else j++;
            }
        }
    }


    IEnumerator AnimateStars(int dest)
    {
        noAnswerNotice.SetActive(false);

        // Example: going from 1 to 3 stars runs i = 1, 2, turning indices 1 and 2 gold and ending
        // on moods[2]. Going from 4 to 2 runs i = 3, 2, turning them gray and ending on moods[1].
        if (starsCount < dest)//increase
        {
            for (int i = starsCount; i < dest; i++)
            {
                starsCollider[i].GetComponent<Animator>().SetTrigger("gold");
                starsCount++;

                foreach (var mood in moods)
                {
                    mood.SetActive(false);
                }

                moods[i].SetActive(true);

                mainMenuManager.mainLevelManager.audioManager.PlaySound(mainMenuManager.mainLevelManager.audioManager.star);

                // The realtime wait keeps the steps going even when the time scale is zero.
                yield return new WaitForSecondsRealtime(delayBetweenAnimate);
            }
        }
        else if (starsCount > dest) //decrease
        {
            for (int i = starsCount - 1; i >= dest; i--)
            {
                starsCollider[i].GetComponent<Animator>().SetTrigger("gray");
                starsCount--;

                foreach (var mood in moods)
                {
                    mood.SetActive(false);
                }

                moods[i - 1].SetActive(true);

                mainMenuManager.mainLevelManager.audioManager.PlaySound(mainMenuManager.mainLevelManager.audioManager.heartFill);

                yield return new WaitForSecondsRealtime(delayBetweenAnimate);
            }
        }

        starsCount = dest;
        if (dest == 5)
        {
            particle.Play();
            btnContinueDouble.SetActive(true);
            btnVoteDouble.SetActive(true);
            btnSingleContinue.SetActive(false);
        }
        else
        {
            btnContinueDouble.SetActive(false);
            btnVoteDouble.SetActive(false);
            btnSingleContinue.SetActive(true);
        }
    }

    public void OnVoteButtonClick()
    {
        if (selletixAndroidHelper.IsPlayerOnline())
        {
            var userVoteCount = PlayerPrefs.GetInt("userVote", 0);
            selletixAndroidHelper.OpenBazaarReviewPage();
            // The event gets 1 when no rating has been saved yet and 2 otherwise, for example
            // "Vote:stage01goToMarket".
            analyticsManager.CustomEvent("Vote:stage0"+ (userVoteCount == 0 ? 1 : 2) + "goToMarket");
            PlayerPrefs.SetInt("movedToMarketVote", 1);
        }
        else
        {
            noInternetDialog.SetActive(true);
        }
        
    }
    
    public void OnContinueButtonClick()
    {
        if (starsCount > 0 )
        {
            var userVoteCount = PlayerPrefs.GetInt("userVote", 0);
            mainMenuManager.DialogStateClosed();
            mainMenuManager.levelSelectorManager.gameObject.SetActive(true);
            gameObject.SetActive(false);        
            // The old saved rating is read before it is overwritten below. For example, a second
            // visit with 4 stars logs "Vote:stage02star04".
            analyticsManager.CustomEvent("Vote:stage0"+ (userVoteCount == 0 ? 1 : 2) + "star0"+starsCount);
            PlayerPrefs.SetInt("userVote",starsCount);
            
        }
        else
        {
            // With zero stars the notice is shown. AnimateStars hides it again on the next star
            // touch.
            noAnswerNotice.SetActive(true);
        }
    }
}
