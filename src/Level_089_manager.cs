/*
 * Runs a coloring level. Tapping a paint selects red, yellow or blue, and holding two different
 * paints at once mixes orange, purple or green. Tapping a fruit colors it only when currentColor
 * matches: apple red, banana yellow, watermelon green. Every sprite in penColors is tinted to the
 * selected color. CheckIfWin finishes the level once all three fruits are colored.
 */
using UnityEngine;

public class Level_089_manager : Level
{
    public Collider2D redColor;
    public Collider2D yellowColor;
    public Collider2D blueColor;

    public Collider2D watermelon;
    public Collider2D apple;
    public Collider2D banana;
    public Color RED;
    public Color YELLOW;
    public Color BLUE;
    public Color GREEN;
    public Color PURPLE;
    public Color ORANGE;

    public GameObject watermelonColored;
    public GameObject appleColored;
    public GameObject bananaColored;
    public SpriteRenderer[] penColors;
    /// <summary>
    /// The codes are -1 none, 1 red, 2 yellow, 3 blue, 4 green, 5 purple and 6 orange.
    /// </summary>
    int currentColor = -1;

    bool isWatermelonOk;
    bool isAppleOk;
    bool isBananaOk;

    void Update()
    {
        if (isPaused || isFinished)
            return;

        Vector2 touchedPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        if (Input.GetMouseButtonDown(0))
        {
            if (redColor == Physics2D.OverlapPoint(touchedPos))
            {
                currentColor = 1;
                foreach (var color in penColors)
                {
                    color.color = RED;
                }
            }
            else if (yellowColor == Physics2D.OverlapPoint(touchedPos))
            {
                currentColor = 2;
                foreach (var color in penColors)
                {
                    color.color = YELLOW;
                }
            }
            else if (blueColor == Physics2D.OverlapPoint(touchedPos))
            {
                currentColor = 3;
                foreach (var color in penColors)
                {
                    color.color = BLUE;
                }
            }

            // This is a separate if from the paint checks, so the same tap is tested against the
            // fruits after any paint selection.
            if(apple == Physics2D.OverlapPoint(touchedPos))
            {
                if(currentColor == 1)
                {
                    appleColored.SetActive(true);
                    isAppleOk = true;
                    CheckIfWin();
                }
                else
                    mainLevelManager.Show_error(apple.transform.localPosition);
            }
            else if (banana == Physics2D.OverlapPoint(touchedPos))
            {
                if (currentColor == 2)
                {
                    bananaColored.SetActive(true);
                    isBananaOk = true;
                    CheckIfWin();
                }
                else
                    mainLevelManager.Show_error(banana.transform.localPosition);
            }
            else if (watermelon == Physics2D.OverlapPoint(touchedPos))
            {
                // Green (4) can only come from the two-touch mix below, so the watermelon needs
                // that.
                if (currentColor == 4)
                {
                    watermelonColored.SetActive(true);
                    isWatermelonOk = true;
                    CheckIfWin();
                }
                else
                    mainLevelManager.Show_error(watermelon.transform.localPosition);
            }
        }

        // Mixing runs every frame while two or more fingers are down.
        if(Input.touchCount>1)
        {
            bool isFirst = false;
            int first = -1;
            // Touches are scanned in order. The first paint found is stored in first, and a
            // second, different paint picks the mix and returns. Red then yellow gives orange (6),
            // yellow and blue give green (4), and red and blue give purple (5). Two touches on the
            // same paint match no branch and change nothing.
            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch touch = Input.GetTouch(i);

                touchedPos = Camera.main.ScreenToWorldPoint(touch.position);

                if (redColor == Physics2D.OverlapPoint(touchedPos))
                {
                    if(!isFirst)
                    {
                        isFirst = true;
                        first = 1;
                    }                    
                    else
                    {
                        if(first == 2)
                        {
                            currentColor = 6;
                            foreach (var color in penColors)
                            {
                                color.color = ORANGE;
                            }
                            // Leaving Update here stops the scan once a mix is chosen.
                            return;
                        }
                        else if(first == 3)
                        {
                            currentColor = 5;
                            foreach (var color in penColors)
                            {
                                color.color = PURPLE;
                            }
                            return;
                        }
                    }
                }
                else if (yellowColor == Physics2D.OverlapPoint(touchedPos))
                {
                    if (!isFirst)
                    {
                        isFirst = true;
                        first = 2;
                    }
                    else
                    {

                        if (first == 1)
                        {
                            currentColor = 6;
                            foreach (var color in penColors)
                            {
                                color.color = ORANGE;
                            }
                            return;
                        }
                        else if (first == 3)
                        {
                            currentColor = 4;
                            foreach (var color in penColors)
                            {
                                color.color = GREEN;
                            }
                            return;
                        }
                    }
                }
                else if (blueColor == Physics2D.OverlapPoint(touchedPos))
                {
                    if (!isFirst)
                    {
                        isFirst = true;
                        first = 3;
                    }
                    else
                    {

                        if (first == 1)
                        {
                            currentColor = 5;
                            foreach (var color in penColors)
                            {
                                color.color = PURPLE;
                            }
                            return;
                        }
                        else if (first == 2)
                        {
                            currentColor = 4;
                            foreach (var color in penColors)
                            {
                                color.color = GREEN;
                            }
                            return;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Called after each correct coloring. Coloring a fruit again only sets its flag once more.
    /// </summary>
    void CheckIfWin()
    {
        if(isWatermelonOk && isAppleOk && isBananaOk)
        {
            mainLevelManager.LevelFinished();
        }
    }
}
