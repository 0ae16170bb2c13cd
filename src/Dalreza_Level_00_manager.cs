/*
 * Runs a level where four objects and a title are dragged into a box, and it is won once all five
 * are in. Each object reports its own arrival, which plays a sound, counts it, checks for the win
 * and reveals its copy inside the box. When the four objects are in without the title, Update runs
 * a timed guide sequence: a prompt after 3 seconds, then an arrow after 8 more.
 */
using UnityEngine;

public class Dalreza_Level_00_manager : Level
{
    public Animator box; 
    public GameObject winMessage;
    public GameObject hand_guide;
    public GameObject guide_areYouSure;
    public GameObject arrow_guide;
    public Animator titleAnimator;
    public GameObject[] inBoxObjects;

    [HideInInspector]
    public bool isHandGuideVisible;
    [HideInInspector]
    public bool isTitleGuideVisible;
    /// <summary>
    /// A win needs objects_in_box at 4 and title_in_box at 1, reached in either order.
    /// </summary>
    int objects_in_box;
    int title_in_box;
    float timePassed;
    bool shouldShowAreYouSure;
    bool shouldShowArrowGuide;

    private void Update()
    {
        if (shouldShowAreYouSure)
        {
            timePassed += Time.deltaTime;
            if (timePassed >= 3)
            {
                // show are you sure guid
                guide_areYouSure.SetActive(true);
                // The title's animator is turned on only while the title is not being dragged,
                // since dragging turns it off.
                if (!titleAnimator.GetComponent<Dalreza_Level_00_object>().moveAllowed)
                {
                    titleAnimator.enabled = true;
                }
                shouldShowAreYouSure = false;
                shouldShowArrowGuide = true;
                isTitleGuideVisible = true;
                // Resetting the timer makes the arrow wait 8 seconds from when the prompt
                // appeared.
                timePassed = 0;
        }
        }
        else if (shouldShowArrowGuide)
        {
            timePassed += Time.deltaTime;
            if (timePassed >= 8)
            {
                guide_areYouSure.SetActive(false);
                titleAnimator.enabled = false;
                arrow_guide.SetActive(true);
                shouldShowArrowGuide = false;
                isTitleGuideVisible = true;
            }
        }
    }

    public void stopAnimation()
    {
        GetComponent<Animator>().enabled = false;
        hand_guide.SetActive(true);
        isHandGuideVisible = true;
    }

    public void objectAddedToBox(int number)
    {
        mainLevelManager.audioManager.PlaySound(mainLevelManager.audioManager.boxPutObject);
        objects_in_box++;
        checkIfWin();
        // inBoxObjects is indexed by the object's objectNumber, so each number must be a valid
        // index into it.
        inBoxObjects[number].SetActive(true);
    }

    public void titleAddedToBox(int number)
    {
        mainLevelManager.audioManager.PlaySound(mainLevelManager.audioManager.boxPutObject);
        title_in_box++;
        checkIfWin();
        inBoxObjects[number].SetActive(true);
    }

    void checkIfWin()
    {
        // A win clears both guide stages first, so Update shows nothing further.
        if (objects_in_box == 4 && title_in_box == 1)
        {
            guide_areYouSure.SetActive(false);
            arrow_guide.SetActive(false);
            shouldShowAreYouSure = false;
            shouldShowArrowGuide = false;
            // win
            winMessage.SetActive(true);
            mainLevelManager.LevelFinished(true,null);
        }
        else if (objects_in_box == 4)
        {
            //show are you sure guide
            shouldShowAreYouSure = true;
        }
    }

    public void hideHandGuide()
    {
        hand_guide.SetActive(false);
        isHandGuideVisible = false;
    }

    /// <summary>
    /// Cancels both guide stages and hides whatever part of them is showing.
    /// </summary>
    public void hideGuides()
    {
        isTitleGuideVisible = false;
        titleAnimator.enabled = false;
        shouldShowArrowGuide = false;
        shouldShowAreYouSure = false;
        guide_areYouSure.SetActive(false);
        arrow_guide.SetActive(false);
    }
}
