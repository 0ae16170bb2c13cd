/*
 * A text-answer level. Confirm trims surrounding whitespace and accepts either of two fixed
 * strings; anything else shows an error one unit below the input and clears the field afterwards.
 * Each edit copies the input into the RTL text view and hides the placeholder while there is text.
 */
using RTLTMPro;
using UnityEngine;
using UnityEngine.UI;

public class Level_078_manager : Level
{
    public InputField input;
    public RTLTextMeshPro txtView;
    public GameObject placeHolder;

    public void OnConfirmButtonClick()
    {
        string txt = input.text;
        txt = txt.Trim();

        if (txt == "اسم سازنده بازی" || txt == "اسم سازنده بازي")
            mainLevelManager.LevelFinished(false, ShowAnswerReason());
        else
            mainLevelManager.Show_error(input.transform.localPosition - new Vector3(0f, 1f, 0f), OnErrorFinished);
    }

    public void OnInputValueChanged(string value)
    {
        if (input.text.Length > 0)
            placeHolder.SetActive(false);
        else
            placeHolder.SetActive(true);

        txtView.text = input.text;
    }

    void OnErrorFinished()
    {
        input.text = "";
    }
}
