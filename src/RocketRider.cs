/*
 * Guides a rocket along a path. Pressing the correct answer starts fading this object's path
 * sprite and allows dragging. A collision with this object's collider puts the rocket back, counts
 * as wrong and restores the path, and entering its trigger wins. Start records the rocket's
 * position so it can be put back later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RocketRider : AbstractAnswersController
{
    public GameObject rocket;
    private SpriteRenderer way;
    private bool canMove = false;

    private bool disappeared;

    // Use this for initialization
    void Start()
    {
        // This Start hides the base one rather than overriding it, so it must be called explicitly
        // to find the scene controller.
        base.Start();
        way = GetComponent<SpriteRenderer>();
        rocket.GetComponent<Draggable>().InitialPosition = rocket.transform.position;
    }

    protected override void AnswerClicked(bool correct, GameObject o, Vector2 pos)
    {
        if (correct)
        {
            o.GetComponent<Draggable>().DiffPos = pos - (Vector2)o.transform.position;
            StartCoroutine("DisappearWay");
            canMove = true;
        }
    }

    protected override void Moving(GameObject o, Vector2 pos)
    {
        // canMove stays false until the correct answer is pressed and goes back to false after a
        // collision, so drags in those periods are ignored.
        if (!canMove)
            return;
        if (o.CompareTag("RightAnswer"))
        {
            o.transform.position = pos - o.GetComponent<Draggable>().DiffPos;
            o.GetComponent<Draggable>().moved = true;
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("RightAnswer"))
        {
            collision.gameObject.transform.position = collision.gameObject.GetComponent<Draggable>().InitialPosition;
            canMove = false;
            AnswerWrong();
            AppearBack();
        }
    }

    private void AppearBack()
    {
        // Stopping the coroutine by name halts a fade in progress before full opacity is restored.
        StopCoroutine("DisappearWay");
        way.color = new Color(way.color.r, way.color.g, way.color.b, 1.0f);
        disappeared = false;
    }
    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.gameObject.CompareTag("RightAnswer"))
            AnswerCorrect();
    }


    private IEnumerator DisappearWay()
    {
        // The fade runs at most once until AppearBack clears the flag. Opacity drops 0.04 every
        // 0.02 s, so it takes about 25 steps, roughly half a second of scaled time.
        if (disappeared == false)
        {
            float opacity = 1.0f;
            while (opacity > 0)
            {
                opacity -= 0.04f;
                Color tmpColor = way.color;
                tmpColor.a = opacity;
                way.color = tmpColor;
                yield return new WaitForSeconds(0.02f);
            }
            disappeared = true;
        }
    }
}
