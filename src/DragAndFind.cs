/*
 * Any answer object can be dragged. Releasing a correct one wins, and releasing a wrong one counts
 * as a mistake only if it was tapped without being moved.
 */
using UnityEngine;

public class DragAndFind : AbstractAnswersController
{
    protected override void AnswerClicked(bool correct, GameObject o, Vector2 pos)
    {
        Debug.Log(o.GetComponent<Draggable>());
        o.GetComponent<Draggable>().DiffPos = pos - (Vector2)o.transform.position;
    }

    protected override void Moving(GameObject o, Vector2 pos)
    {
        o.transform.position = pos - o.GetComponent<Draggable>().DiffPos;
        o.GetComponent<Draggable>().moved = true;
    }

    protected override void AnswerClickedUp(bool correct, GameObject o, Vector2 pos)
    {
        if (correct)
            AnswerCorrect();
        else if (!o.GetComponent<Draggable>().moved)
        {
            AnswerWrong();
        }
        // The flag is cleared on each release, so the next drag starts fresh.
        o.GetComponent<Draggable>().moved = false;
    }
}
