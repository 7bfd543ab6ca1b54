/*
 * Turns raw touch input into answer events for puzzle levels and passes the outcome on to the
 * scene controller. Each frame, unless the scene controller reports a pause, every touch is
 * dispatched by its phase. A touch that begins over a collider tagged "answer" or "RightAnswer" is
 * remembered by finger id, so later move and end events for that finger go to the same object.
 * Subclasses override the virtual hooks to decide when to call AnswerCorrect or AnswerWrong, which
 * hand off to SceneController. Start must run before Update because it finds the scene controller
 * on the object named "SceneScaler".
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public abstract class AbstractAnswersController : MonoBehaviour {

    protected SceneController sceneController;
    /// <summary>
    /// Set in Start to the controller that started most recently, so it holds one controller at a
    /// time.
    /// </summary>
    public static AbstractAnswersController instance;
    /// <summary>
    /// Maps each finger id to the answer object it pressed, from the start of the touch until it
    /// ends or is canceled.
    /// </summary>
    private readonly Dictionary<int, GameObject> touchObjects = new Dictionary<int, GameObject>();

    protected void Start()
    {
        instance = this;
        sceneController = GameObject.Find("SceneScaler").GetComponent<SceneController>();
    }

    /// <summary>
    /// Call it when player wins
    /// </summary>
    public void AnswerCorrect()
    {
        sceneController.TapContinue();
    }

    /// <summary>
    /// Call it when player answered wrong 
    /// </summary>
    public void AnswerWrong()
    {
        sceneController.hurt(true);
    }

    protected void Update()
    {
        // No touch phase is processed while paused, so presses, moves and releases during a pause
        // are all dropped.
        if (sceneController.isPaused())
        {
            return;
        }
        HandleClicks(Input.touches);
    }

    /// <summary>
    /// Detect what happened with screen
    /// </summary>
    private void HandleClicks(Touch[] touches)
    {
        foreach (Touch touch in touches)
        {
            // Stationary touches have no handler, and Ended and Canceled both count as a release.
            switch (touch.phase)
            {
                case (TouchPhase.Began):
                    TouchDown(touch);
                    break;
                case (TouchPhase.Ended):
                case (TouchPhase.Canceled):
                    TouchUp(touch);
                    break;
                case (TouchPhase.Moved):
                    TouchMoved(touch);
                    break;
            }
        }
    }

    private void TouchDown(Touch touch)
    {
        MouseDown(touch.position, touch.fingerId);
    }

    private void TouchUp(Touch touch)
    {
        MouseUp(touch.position, touch.fingerId);
    }

    private void TouchMoved(Touch touch)
    {
        MouseMoved(touch.position, touch.fingerId);
    }

    /// <summary>
    /// Reprasents click on screen
    /// </summary>
    private void MouseDown(Vector3 pos, int id)
    {
        var position = Camera.main.ScreenToWorldPoint(pos);
        // The overlap test uses the world point, and the 0.2-unit radius lets a touch just outside
        // a collider's edge still count.
        Collider2D[] hit = Physics2D.OverlapCircleAll(position, 0.2f);
        GameButton button = null;
        // Only the first collider with either answer tag is taken, and colliders without those
        // tags are skipped.
        foreach (Collider2D col in hit)
        {
            if (col.gameObject.CompareTag("answer"))
            {
                touchObjects.Add(id, col.gameObject);
                button = col.gameObject.GetComponent<GameButton>();
                AnswerClicked(false, col.gameObject, position);
                break;
            }
            if (col.gameObject.CompareTag("RightAnswer"))
            {
                touchObjects.Add(id, col.gameObject);
                button = col.gameObject.GetComponent<GameButton>();
                AnswerClicked(true, col.gameObject, position);
                break;
            }
        }

        if (button != null)
            button.MouseDown();

        // ClickedDown runs for every touch start, whether or not an answer was hit.
        ClickedDown(position, id);
    }

    /// <summary>
    /// Reprasents that click is finished
    /// </summary>
    private void MouseUp(Vector3 pos, int id)
    {
        var position = Camera.main.ScreenToWorldPoint(pos);
        if (touchObjects.ContainsKey(id))
        {
            GameObject g = touchObjects[id];
            GameButton button = g.GetComponent<GameButton>();
            if (button != null)
                button.MouseUp();

            // Correctness is read again from the object's tag at release time.
            AnswerClickedUp(g.CompareTag("RightAnswer"), g, position);

            touchObjects.Remove(id);
        }
        // ClickedUp fires for every release, even if the finger never pressed an answer.
        ClickedUp(position, id);
    }

    private void MouseMoved(Vector3 pos, int id)
    {
        var position = Camera.main.ScreenToWorldPoint(pos);
        if (touchObjects.ContainsKey(id))
            Moving(touchObjects[id], position);
        MouseMoving(position, id);
    }

    /// <summary>
    /// Clicked on gameobject
    /// </summary>
    protected virtual void ClickedDown(Vector2 position, int fingerId)
    {
    }

    /// <summary>
    /// Clicked up
    /// </summary>
    protected virtual void ClickedUp(Vector2 position, int fingerId)
    {
    }

    /// <summary>
    /// Clicked on moving
    /// </summary>
    protected virtual void MouseMoving(Vector2 position, int fingerId)
    {
    }

    protected virtual void AnswerClicked(bool correct, GameObject o)
    {
        Debug.Log("AC");
    }

    /// <summary>
    /// The base class calls these position overloads, and by default they drop the position and
    /// call the two-argument form, so subclasses may override either one.
    /// </summary>
    protected virtual void AnswerClicked(bool correct, GameObject o, Vector2 pos)
    {
        AnswerClicked(correct, o);
    }

    protected virtual void AnswerClickedUp(bool correct, GameObject o)
    {
    }

    protected virtual void AnswerClickedUp(bool correct, GameObject o, Vector2 pos)
    {
        AnswerClickedUp(correct, o);
    }

    protected virtual void Moving(GameObject o, Vector2 pos)
    {
    }
}
