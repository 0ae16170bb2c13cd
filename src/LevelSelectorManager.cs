/*
 * Lays out level items in a horizontal ScrollRect, keeps the item nearest the scroll position
 * full-size while shrinking and lowering its neighbors, and snaps the scroll to whole item
 * positions. Initialize must run first, because it sets scrollStep, the normalized distance
 * between neighboring items, which every position-to-index conversion here divides by. Update
 * turns a press into a snap, a scroll to a side item or opening a level. AnimateAndLoadNextLevel
 * marks the finished level, scrolls on and opens the next one, while isAnimatingNextLevel and the
 * touch blocker lock input.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class LevelSelectorManager : MonoBehaviour
{
    public MainLevelManager mainLevelManager;
    public MainMenuManager mainMenuManager;

    public ScrollRect scrollRect;
    public Transform itemsContainer;
    /// <summary>
    /// Initialize rescales this to scaleDownValue / scaleValueForItemsCount * item count. With the
    /// defaults and 61 items it becomes about 35.6 and scrollStep is 1/60, so an item one step from
    /// center gets scale 1 - 0.59 = 0.41.
    /// </summary>
    public float scaleDownValue = 35;
    public float scaleValueForItemsCount = 60;
    public float normalAnimateSpeed = 0.3f; // in second
    public float nextLevelAnimateSpeed = 0.3f; // in second
    public float delayBeforeAnimateDoneLevel = 0.5f; // in second
    public float delayBeforeAnimateNextLevel = 0.5f; // in second
    public float delayAfterAnimateNextLevel = 1f; // in second
    public float delayAfterAnimateOpenLevel = 1f; // in second
    public float minScaleToShowNumber = .9f;
    public float sideItemsMinY = 0;
    public float itemsWidth;
    public Collider2D leftCollider;
    public Collider2D rightCollider;
    public Text txtLevelNumber;
    public Slider slider;
    public RectTransform sliderRect;
    public SelletixAndroidHelper selletixAndroidHelper;
    public SpinWheelManager spinWheelManager;
    public RectTransform sliderFillMask;
    public RectTransform sliderFill;
    public float sliderActualWidth = 950;
    public AskForVote askForVote;
    public GameObject touchBlocker;

    [HideInInspector] public bool isAnimatingNextLevel = false;
    /// <summary>
    /// Indexed in parallel with items.
    /// </summary>
    [HideInInspector] public Collider2D[] itemsCollider;
    [HideInInspector] public LevelSelectorItem[] items;

    private Collider2D scrollCollider;

    private bool isTouchOnScroll = false;
    private bool isTouchOnSideItems = false;
    private float mouseDownScrollValue;
    private float lastTimeScrollChanged;
    private float scrollStep;
    private Collider2D itemClickedDown;
    private int clickedLevelIndex;
    private int centerItem;

    Coroutine animateScrollCoroutine;
    AnalyticsManager analyticsManager;

    bool initialized;
    private float lastScreenWidth;

    public void Initialize()
    {
        // Also keeps the in-place rescale of scaleDownValue below from compounding on repeat
        // calls.
        if (initialized)
            return;

        analyticsManager = mainLevelManager.GetComponent<AnalyticsManager>();

        RectTransform rt = itemsContainer.GetComponent<RectTransform>();
        SetRectSize(rt, itemsWidth * (items.Length + 1), rt.rect.size.y);

        rt = scrollRect.GetComponent<RectTransform>();
        SetRectSize(rt, itemsWidth * 2, rt.rect.size.y);

        scaleDownValue = (scaleDownValue / scaleValueForItemsCount) * items.Length;

        FixSliderSize();

        // Item i sits at x = itemsWidth * (i + 1), so the content width of itemsWidth * (count +
        // 1) set above reaches one itemsWidth past the last item.
        for (int i = 0; i < items.Length; i++)
            items[i].transform.localPosition = new Vector2(itemsWidth + i * itemsWidth, 0);

        // With 11 items this is 0.1, so normalized position 0.3 centers item 3.
        scrollStep = 1 / ((float)items.Length - 1);
        scrollCollider = scrollRect.GetComponent<Collider2D>();

        ShowItem(mainLevelManager.current_level);
        RefreshItemsState();

        initialized = true;
    }

    /// <summary>
    /// Shows only play for Open, only the lock for Locked and only the tick for Done; every object
    /// is null-checked, so an item may lack any of them.
    /// </summary>
    public void RefreshItemsState()
    {
        for (int i = 0; i < items.Length; i++)
        {
            LevelSelectorItem item = items[i];

            if (item.levelState == LevelSelectorItem.LevelState.Open)
            {
                if (item.levelPlay)
                {
                    item.levelPlay.SetActive(true);
                }
                if (item.levelLock)
                    item.levelLock.gameObject.SetActive(false);
                if (item.levelTick)
                    item.levelTick.SetActive(false);
            }
            else if (item.levelState == LevelSelectorItem.LevelState.Locked)
            {
                if (item.levelPlay)
                {
                    item.levelPlay.SetActive(false);
                }
                if (item.levelLock)
                    item.levelLock.gameObject.SetActive(true);
                if (item.levelTick)
                    item.levelTick.SetActive(false);
            }
            else if (item.levelState == LevelSelectorItem.LevelState.Done)
            {
                if (item.levelPlay)
                {
                    item.levelPlay.SetActive(false);
                }
                if (item.levelLock)
                    item.levelLock.gameObject.SetActive(false);
                if (item.levelTick)
                    item.levelTick.SetActive(true);
            }
        }
    }

    public void ShowItem(int number)
    {
        // The 0.0001 nudge keeps position / scrollStep at or just above number despite float
        // rounding, so the truncation in SetScrollIndex picks number and the snap settles on that
        // item.
        scrollRect.horizontalNormalizedPosition = (number * scrollStep) + 0.0001f;
        slider.value = Mathf.Clamp(scrollRect.horizontalNormalizedPosition, 0, 1);
        SetScrollIndex();
    }

    /// <summary>
    /// The item at current_level - 1 turns from Open to Done with a tick and sound; a Done item
    /// skips this. AnimateScroll then moves to current_level with loading on. The blocker and flag
    /// stay set until AnimateScroll ends.
    /// </summary>
    public IEnumerator AnimateAndLoadNextLevel(bool OpenNextLevel)
    {
        isAnimatingNextLevel = true;
        touchBlocker.SetActive(true);
        LevelSelectorItem item = items[mainLevelManager.current_level - 1];
        if (item.levelState == LevelSelectorItem.LevelState.Open)
        {
            item.levelState = LevelSelectorItem.LevelState.Done;
            yield return new WaitForSeconds(delayBeforeAnimateDoneLevel);
            item.levelPlay.SetActive(false);
            item.levelLock.gameObject.SetActive(false);
            item.levelTick.SetActive(true);
            mainLevelManager.audioManager.PlaySound(mainLevelManager.audioManager.rightAnswerSFX);
        }

        yield return new WaitForSeconds(delayBeforeAnimateNextLevel);
        if (animateScrollCoroutine != null)
            StopCoroutine(animateScrollCoroutine);

        animateScrollCoroutine = StartCoroutine(AnimateScroll(mainLevelManager.current_level, nextLevelAnimateSpeed, OpenNextLevel));
    }

    private void Update()
    {
        // Presses made during the next-level sequence are neither recorded nor acted on.
        if (isAnimatingNextLevel)
            return;

        Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        if (Input.GetMouseButtonDown(0))
        {
            itemClickedDown = null;

            isTouchOnSideItems = false;
            // One press can hit the scroll area, a side collider and an item at once, and each
            // collider found sets its own flag below.
            Collider2D[] cols = Physics2D.OverlapPointAll(mousePos);

            // Only five items around the position are matched: with 61 items at position 0.5 the
            // window is 28 to 32; at position 0 it is 0 to 4.
            int firstIndex = (int)(Mathf.Clamp(scrollRect.horizontalNormalizedPosition, 0, 1) / scrollStep);
            firstIndex = firstIndex - 2;
            firstIndex = Mathf.Clamp(firstIndex, 0, items.Length - 1);
            int lastIndex = Mathf.Clamp(firstIndex + 4, 0, items.Length - 1);
            isTouchOnScroll = false;

            foreach (Collider2D col in cols)
            {
                // A touchBlocker collider cancels the whole press, leaving every flag cleared for
                // the release.
                if (col.tag == "touchBlocker")
                {
                    isTouchOnScroll = false;
                    isTouchOnSideItems = false;
                    itemClickedDown = null;
                    return;
                }

                if (col == scrollCollider)
                {
                    isTouchOnScroll = true;
                    mouseDownScrollValue = scrollRect.horizontalNormalizedPosition;
                }

                // A side collider names no item; the item must come from another collider in the
                // same hit list.
                if (col == leftCollider || col == rightCollider)
                {
                    isTouchOnSideItems = true;
                }
                else
                {
                    for (int i = firstIndex; i <= lastIndex; i++)
                        if (col == itemsCollider[i])
                        {
                            itemClickedDown = itemsCollider[i];
                            clickedLevelIndex = i;
                            break;
                        }
                }
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            if (isTouchOnScroll)
            {
                isTouchOnScroll = false;

                // Any change in position since the press counts as a drag and only snaps; an
                // unmoved press counts as a tap.
                if (mouseDownScrollValue != scrollRect.horizontalNormalizedPosition)
                {
                    SetScrollIndex();
                }
                else
                {
                    if (itemClickedDown != null)
                    {
                        // A tapped side item is scrolled to the center; any other tapped item is
                        // opened, or shaken if locked.
                        if (isTouchOnSideItems)
                        {
                            if (isAnimatingNextLevel == false)
                            {
                                if (animateScrollCoroutine != null)
                                    StopCoroutine(animateScrollCoroutine);

                                animateScrollCoroutine = StartCoroutine(AnimateScroll(clickedLevelIndex, normalAnimateSpeed, false));
                            }
                        }
                        else
                        {
                            OnLevelItemClicked(clickedLevelIndex);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Otherwise the level is started, this selector hides itself, a video is requested when
    /// online, and analytics gets the prefab's level number and whether the item was Open rather
    /// than Done.
    /// </summary>
    private void OnLevelItemClicked(int index)
    {
        LevelSelectorItem item = items[index];
        if (item.levelState == LevelSelectorItem.LevelState.Locked)
        {
            if (item.levelLock)
                item.levelLock.SetTrigger("shake");

            return;
        }


        mainMenuManager.menuState = MenuState.Levels;
        mainLevelManager.current_level = index;

        mainLevelManager.StartLevel(index);
        gameObject.SetActive(false);

        mainMenuManager.LevelOpened();

        if (selletixAndroidHelper.IsPlayerOnline())
            mainMenuManager.adManager.RequestVideo(true);

        analyticsManager.LevelStarted(mainLevelManager.levelPrefabs[index].GetComponent<Level>().levelNumber, item.levelState == LevelSelectorItem.LevelState.Open);
    }

    /// <summary>
    /// Snaps to the nearer of the two neighboring item positions, ties going to the higher index.
    /// With scrollStep 0.1, position 0.34 gives i = 3 and distances 0.04 versus 0.06, so item 3;
    /// 0.36 goes to item 4. Positions outside 0..1 are left alone.
    /// </summary>
    private void SetScrollIndex()
    {
        if (scrollRect.horizontalNormalizedPosition < 0 || scrollRect.horizontalNormalizedPosition > 1)
            return;

        int i = (int)(scrollRect.horizontalNormalizedPosition / scrollStep);
        if (animateScrollCoroutine != null)
            StopCoroutine(animateScrollCoroutine);

        if (scrollRect.horizontalNormalizedPosition - (i * scrollStep) < ((i + 1) * scrollStep) - scrollRect.horizontalNormalizedPosition)
            animateScrollCoroutine = StartCoroutine(AnimateScroll(i, normalAnimateSpeed, false));
        else
            animateScrollCoroutine = StartCoroutine(AnimateScroll(i + 1, normalAnimateSpeed, false));
    }

    /// <summary>
    /// Moves to index * scrollStep in 20 equal steps, waiting speed / 20 seconds after each (0.015
    /// s at 0.3). A touch on the scroll ends the loop early, yet the exact target is still set
    /// after it. With loadLevel the item is unlocked if Locked and then opened, unless a spin is
    /// available or the index is 25 or 44.
    /// </summary>
    private IEnumerator AnimateScroll(int index, float speed, bool loadLevel)
    {
        centerItem = index;
        float pos = index * scrollStep;
        float diff = pos - scrollRect.horizontalNormalizedPosition;

        int frames = 20;
        float step = diff / frames;
        for (int i = 0; i < frames && isTouchOnScroll == false; i++)
        {
            scrollRect.horizontalNormalizedPosition += step;
            OnSliderValueChange(Vector2.zero);
            yield return new WaitForSeconds(speed / frames);
        }

        scrollRect.horizontalNormalizedPosition = pos;
        OnSliderValueChange(Vector2.zero);
        slider.value = Mathf.Clamp(scrollRect.horizontalNormalizedPosition, 0, 1);

        if (loadLevel)
        {
            // Reads current_level, which equals index when called from AnimateAndLoadNextLevel.
            LevelSelectorItem item = items[mainLevelManager.current_level];
            if (item.levelState == LevelSelectorItem.LevelState.Locked)
            {
                item.levelState = LevelSelectorItem.LevelState.Open;
                item.levelLock.SetTrigger("open");
                yield return new WaitForSeconds(delayAfterAnimateNextLevel);
                item.levelPlay.SetActive(true);
                item.levelLock.gameObject.SetActive(false);
                item.levelTick.SetActive(false);
            }
            else
            {
                yield return new WaitForSeconds(delayAfterAnimateOpenLevel);
            }

            if (spinWheelManager.GetAvailableSpin() > 0)
            {
                spinWheelManager.OnSpinWheelOpen(false); // dont show ad
                isAnimatingNextLevel = false;
                touchBlocker.SetActive(false);
            }
            else
            {
                isAnimatingNextLevel = false;
                touchBlocker.SetActive(false);

                if (index == 25 || index == 44)
                {
                    askForVote.gameObject.SetActive(true);
                    askForVote.OpenAskForVote();
                }
                else
                    OnLevelItemClicked(index);
            }
        }
        else
        {
            isAnimatingNextLevel = false;
            touchBlocker.SetActive(false);
        }
    }

    /// <summary>
    /// The argument is not read. The center index rounds, ties up: with 61 items at position 0.5 it
    /// is 30 and the label reads "31/60".
    /// </summary>
    public void OnSliderValueChange(Vector2 pos)
    {
        float scrollPos = Mathf.Clamp(scrollRect.horizontalNormalizedPosition, 0, 1);

        int centerIndex = (int)(scrollPos / scrollStep);
        if ((scrollPos - (centerIndex * scrollStep)) >= (((centerIndex + 1) * scrollStep) - scrollPos))
        {
            centerIndex++;
        }

        int firstIndex = centerIndex - 2;
        firstIndex = Mathf.Clamp(firstIndex, 0, items.Length - 1);
        int lastIndex = Mathf.Clamp(firstIndex + 4, 0, items.Length - 1);

        bool labelShown = false;
        Color labelColor = txtLevelNumber.color;
        txtLevelNumber.text = (centerIndex + 1) + "/" + (items.Length - 1);
        for (int i = firstIndex; i <= lastIndex; i++)
        {
            // Scale falls linearly with distance and is clamped to 0.2..1; at 0.2 an item sits at
            // 0.8 * sideItemsMinY.
            float scale = 1 - Mathf.Abs(scrollPos - (i * scrollStep)) * scaleDownValue;
            scale = Mathf.Clamp(scale, .2f, 1);
            items[i].transform.localScale = new Vector3(scale, scale, 1);
            items[i].transform.localPosition = new Vector2(items[i].transform.localPosition.x, (1 - scale) * sideItemsMinY);

            // The label fades in over the 0.1 of scale above minScaleToShowNumber. With 0.9, a
            // scale of 0.95 gives alpha 0.5. The flag labelShown stops a farther item from zeroing it
            // afterwards.
            if (scale > minScaleToShowNumber)
            {
                labelShown = true;
                labelColor.a = (scale - minScaleToShowNumber) * 10;
            }
            else if (!labelShown)
                labelColor.a = 0;
        }

        if (centerIndex == items.Length - 1)
            labelColor.a = 0;

        txtLevelNumber.color = labelColor;
    }

    /// <summary>
    /// Keeps the pivot in place by splitting the size change between both offsets by pivot: pivot x
    /// 0.5 and width 100 to 200 moves offsetMin.x by -50 and offsetMax.x by +50.
    /// </summary>
    private void SetRectSize(RectTransform rect, float newWidth, float newHeight)
    {
        Vector2 newSize = new Vector2(newWidth, newHeight);
        Vector2 oldSize = rect.rect.size;
        Vector2 deltaSize = newSize - oldSize;
        rect.offsetMin = rect.offsetMin - new Vector2(deltaSize.x * rect.pivot.x, deltaSize.y * rect.pivot.y);
        rect.offsetMax = rect.offsetMax + new Vector2(deltaSize.x * (1f - rect.pivot.x), deltaSize.y * (1f - rect.pivot.y));
    }

    /// <summary>
    /// Snapping is skipped while the next-level sequence runs.
    /// </summary>
    public void OnSliderValueChanged()
    {
        scrollRect.horizontalNormalizedPosition = slider.value;
        if (isAnimatingNextLevel == false)
        {
            SetScrollIndex();
        }
    }

    /// <summary>
    /// Recomputes only when Screen.width changed. The width is sliderActualWidth times the
    /// width-to-height ratio divided by 0.5625: 1080 by 1920 gives 950 with the default, 1200 by
    /// 1920 about 1055.6. The fill then takes its mask's size.
    /// </summary>
    void FixSliderSize()
    {
        if (lastScreenWidth == Screen.width)
            return;

        lastScreenWidth = Screen.width;

        float sliderWidth = (float)Screen.width / Screen.height;
        sliderWidth /= 0.5625f;
        sliderWidth *= sliderActualWidth;
        SetRectSize(sliderRect, sliderWidth, sliderRect.rect.size.y);

        SetRectSize(sliderFill, sliderFillMask.rect.width, sliderFillMask.rect.height);
    }
}
