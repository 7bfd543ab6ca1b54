/*
 * Walks through the order array as correct answers are released. Each release hides the current
 * object and shows the next one, and the release that steps past the last entry wins.
 */
using UnityEngine;

public class ClickInOrder : AbstractAnswersController
{

    private int index;
    public GameObject[] order;

    protected override void AnswerClickedUp(bool correct, GameObject o)
    {
        if (correct)
        {
            Next();
        }
        else
        {
            AnswerWrong();
        }
    }

    private void Next()
    {
        if (++index == order.Length)
            AnswerCorrect();
        else
        {
            order[index - 1].SetActive(false);
            order[index].SetActive(true);
        }
    }

}
