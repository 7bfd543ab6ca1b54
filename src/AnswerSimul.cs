/*
 * Wins when Length correct answers are held down at the same time: each press of a correct answer
 * raises a counter, each release lowers it, and a wrong press counts as a mistake.
 */
using UnityEngine;

public class AnswerSimul : AbstractAnswersController
{
    private int TouchCount = 0;
    public int Length = 2;

    protected override void AnswerClicked(bool correct, GameObject o)
    {
        if (!correct)
        {
            AnswerWrong();
        }
        else
        {
            TouchCount++;
            CheckLength();
        }
    }

    protected override void AnswerClickedUp(bool correct, GameObject o)
    {
        if (correct)
            TouchCount--;
    }

    private void CheckLength()
    {
        if (TouchCount == Length)
            AnswerCorrect();
    }
}
