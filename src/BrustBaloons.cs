/*
 * Won by sweeping across three answer objects in one stroke. The pressed object and each new
 * "answer"-tagged object the finger passes over are collected, and lifting the finger before the
 * win clears the list and counts as wrong.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BrustBaloons : AbstractAnswersController
{
    private bool won = false;
    private readonly List<GameObject> list = new List<GameObject>();

    protected override void AnswerClicked(bool correct, GameObject o)
    {
        list.Add(o);
    }

    protected override void MouseMoving(Vector2 position, int fingerId)
    {
        Collider2D hit = Physics2D.OverlapCircle(position, 0.2f);
        if (hit == null)
            return;
        if (hit.gameObject.CompareTag("answer") && !list.Contains(hit.gameObject))
        {
            list.Add(hit.gameObject);
            if(list.Count == 3)
            {
                won = true;
                AnswerCorrect();
                
            }
        }
    }
    protected override void ClickedUp(Vector2 position, int fingerId)
    {
        if (!won && list.Count > 0)
        {
            Debug.Log("minus");
            list.Clear();
            AnswerWrong();
        }
    }
}
