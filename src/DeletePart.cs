/*
 * Fades the correct answer while it is dragged. Each move lowers its alpha by step, and the win
 * fires once alpha reaches zero.
 */
using UnityEngine;

public class DeletePart : AbstractAnswersController
{

    public float step = 0.05f;
    private float alpha = 1;

    protected override void AnswerClicked(bool correct, GameObject o)
    {
        if (!correct)
        {
            AnswerWrong();
        }
    }

    protected override void Moving(GameObject o, Vector2 pos)
    {
        if (o.CompareTag("RightAnswer"))
        {
            Debug.Log("RightAnswer");
            var color = o.GetComponent<SpriteRenderer>().color;
            // With the default step of 0.05, about twenty move events are needed.
            color.a = alpha -= step;
            if (alpha <= 0f)
                AnswerCorrect();
            o.GetComponent<SpriteRenderer>().color = color;
        }
    }
}
