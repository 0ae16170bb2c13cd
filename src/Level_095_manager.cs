/*
 * Runs a bee-counting puzzle: the bees are scattered over a rows × cols grid and reshuffled every
 * updateTime seconds. The player adjusts a counter with add and minus buttons and confirms it. The
 * answer is correct when it equals bees.Length. A wrong answer shows an error and resets the
 * counter to zero.
 */
using System.Collections.Generic;
using UnityEngine;
using RTLTMPro;

public class Level_095_manager : Level
{
    public Transform[] bees;

    public int rows = 7;
    public int cols = 7;
    public float size = 0.35f;

    public float updateTime = 0.1f;
    public RTLTextMeshPro txtAnswer;

    int answer = 0;

    float timePassed = 0;

    private void Start()
    {
        RandomizeBees();
    }

    void Update ()
    {
        if (isPaused || isFinished)
        {
            return;
        }
        timePassed += Time.deltaTime;
        if (timePassed >= updateTime)
        {
            RandomizeBees();
            // Resetting to 0 rather than subtracting updateTime drops any overshoot, so intervals
            // stretch slightly at low frame rates.
            timePassed = 0;
        }
    }

    void RandomizeBees()
    {
        List<int> indecies = new List<int>();
        // Every cell index starts available and each bee removes the one it takes, so no two bees
        // share a cell. bees.Length must not exceed rows × cols.
        for (int i = 0; i < rows * cols; i++)
        {
            indecies.Add(i);
        }
        for (int i = 0; i < bees.Length; i++)
        {
            int index = Random.Range(0, indecies.Count);
            int cellIndex = indecies[index];
            indecies.RemoveAt(index);
            // Cell index to grid position: column = index % cols, row = index / cols, with rows
            // going downward. With cols 7 and size 0.35, cell 10 maps to column 3, row 1, which is
            // (1.05, -0.35).
            bees[i].localPosition = new Vector3((cellIndex % cols) * size, (-(cellIndex / cols) * size), 0);
            // The int overload of Random.Range gives a tilt of -45 to 44 degrees.
            bees[i].eulerAngles = new Vector3(0, 0, Random.Range(-45, 45));
        }
    }

    public void onAddButtonClick()
    {
        answer++;
        txtAnswer.text = mainLevelManager.coinManager.getPersianNumberFormat(answer);
    }

    public void onMinusButtonClick()
    {
        // There is no lower bound, so the counter can go negative.
        answer--;
        txtAnswer.text = mainLevelManager.coinManager.getPersianNumberFormat(answer);
    }

    public void onConfirmButtonClick()
    {
        if (answer == bees.Length)
        {

            mainLevelManager.LevelFinished(false, ShowAnswerReason());
        }
        else
        {
            mainLevelManager.Show_error(Vector2.zero);
            answer = 0;
            txtAnswer.text = mainLevelManager.coinManager.getPersianNumberFormat(answer);
        }
    }
}
