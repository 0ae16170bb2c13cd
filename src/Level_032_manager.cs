/*
 * Builds a short arithmetic-style string from keypad input (digits, a decimal point, × and ÷) and
 * accepts any entry that counts as zero. The input rules keep the string in a shape that the
 * checks in OnConfirmClick can recognise.
 */
using RTLTMPro;
using UnityEngine;

public class Level_032_manager : Level
{
    public RTLTextMeshPro txtAnswer;
    string answer = "";
    public void OnNumbersClick(string number)
    {
        // The rules, in order: no second leading zero, no leading point, at most one point in the
        // whole string, no operator at the start or after another operator, a trailing point
        // dropped before an operator, and a lone 0 replaced by the next digit.
        if(number == "0" && answer == "0") 
            return;
        if(number == "." && answer == "")
            return;
        if(number == "." && answer.Contains("."))
            return;
        if(number == "÷" || number == "×")
        {
            if(answer.EndsWith("÷") || answer.EndsWith("×") || answer == "")
                return;
        }
        if(number == "÷" || number == "×")
        {
            if(answer.EndsWith("."))
                OnDeleteClick();
        }
        if(answer == "0" && number != "." && number != "×" && number != "÷") 
            answer = "";
        if(answer.Length < 9)
        {
            answer += number;
            txtAnswer.text = answer;
        } 
    }

    public void OnDeleteClick()
    {
        if(answer.Length == 0)
            return;

        answer = answer.Substring(0, answer.Length - 1);
        txtAnswer.text = answer;
    }

    public void OnConfirmClick()
    {
        float f = -1;
        if(!float.TryParse(answer, out f))
            f = -1;
        // A string containing an operator fails to parse, so f stays -1 and only the text patterns
        // can match. For example, 5×0 wins through its ×0 ending, while 0.00 parses to zero and
        // wins directly.
        if(f == 0 || answer == "0" || answer == "0.0" 
            || answer.StartsWith("0×") || answer.StartsWith("0÷") || answer.EndsWith("×0"))
        {
            answer = "0";
            txtAnswer.text = answer;
            mainLevelManager.LevelFinished(true);
        }
        else
        {
            answer = "";
            txtAnswer.text = answer;
            mainLevelManager.Show_error(Vector2.zero);
        }
    }
}
