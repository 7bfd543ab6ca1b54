/*
 * Single-press level: a correct answer wins at once, and any other answer counts as wrong.
 */
using UnityEngine;

public class AnswersController : AbstractAnswersController
{
    protected override void AnswerClicked(bool correct, GameObject o)
    {
        if (correct)
            AnswerCorrect();
        else
            AnswerWrong();
    }
}
