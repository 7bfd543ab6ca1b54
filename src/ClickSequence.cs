/*
 * The answers must be pressed in the order of ButtonsSequence, whatever their tag. Each right
 * press moves a counter forward, and a wrong press is reported without resetting progress.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class ClickSequence : AbstractAnswersController
{

    private int ClickCount;

    public GameObject[] ButtonsSequence;
    public Sprite[] SpritesSequence;
    public SpriteRenderer SpriteToChange;

    protected override void AnswerClicked(bool correct, GameObject o)
    {
        CompareClick(o);
    }

    private void CompareClick(GameObject o)
    {
        if (ButtonsSequence[ClickCount].Equals(o))
        {
            ClickCount++;
            ChangeSprite();
        }
        else
        {
            AnswerWrong();
            return;
        }

        if (ClickCount == ButtonsSequence.Length)
            AnswerCorrect();
    }

    private void ChangeSprite()
    {
        // The sprite at the new count is shown after each step, so a shorter array simply stops
        // changing the sprite.
        if (SpriteToChange != null && SpritesSequence.Length > ClickCount)
            SpriteToChange.sprite = SpritesSequence[ClickCount];
    }

}
