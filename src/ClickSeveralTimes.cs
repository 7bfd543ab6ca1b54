/*
 * Wins when the correct answer is pressed ClickLength times with no gap longer than ResetTime
 * between presses, because each press restarts a timer that sets the count back to zero when it
 * runs out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ClickSeveralTimes : AbstractAnswersController
{
    public int ClickLength;

    private int ClickedLength;

    public float ResetTime = 0.7f;

    protected override void AnswerClicked(bool correct, GameObject o)
    {
        if (correct)
        {
            // Stopping by name ends the previous press's timer, so only the latest timer can reset
            // the count.
            StopCoroutine("Reset");
            CheckLength(++ClickedLength);
            StartCoroutine("Reset");
        }
        else
        {
            AnswerWrong();
        }
    }

    private void CheckLength(int length)
    {
        if (length == ClickLength)
        {
            AnswerCorrect();
        }
    }

    #region Rest
    IEnumerator Reset()
    {
        yield return new WaitForSeconds(ResetTime);

        ClickedLength = 0;
    }
    #endregion
}
