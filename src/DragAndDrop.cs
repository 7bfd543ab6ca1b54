/*
 * Lets the needle be dragged and checks where it is dropped. Releasing over the haystack's
 * collider wins, and any other spot puts it back where the drag began and counts as wrong;
 * pressing a wrong answer is also a mistake.
 */
using System;
using UnityEngine;

//Drag the needle into the haystack!
public class DragAndDrop : AbstractAnswersController
{
    public GameObject heystack, needle;
    private Vector2 initialPos, diffPos;
    protected override void AnswerClicked(bool correct, GameObject o, Vector2 pos)
    {
        if (o.Equals(needle))
        {
            // Keeping the offset between the touch and the object stops the object from jumping to
            // the finger when the drag starts.
            diffPos = pos - (Vector2) o.transform.position;
            initialPos = o.transform.position;
        }
        if (!correct)
        {
            AnswerWrong();
        }
    }

    protected override void Moving(GameObject o, Vector2 pos)
    {
        if (o.Equals(needle))
        {
            o.transform.position = pos - diffPos;
        }
    }

    protected override void AnswerClickedUp(bool correct, GameObject o, Vector2 pos)
    {
        if (!o.Equals(needle))
            return;
        if (heystack.GetComponent<Collider2D>().OverlapPoint(pos))
        {
            AnswerCorrect();
        }
        else
        {
            o.transform.position = initialPos;
            AnswerWrong();
        }
    }
}
