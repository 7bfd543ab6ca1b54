/*
 * Counts releases on the correct answer, changes its sprite at each multiple of ClickCount, and
 * wins after the last sprite; a wrong release counts as a mistake.
 */
using UnityEngine;
using System.Collections;

public class ClickManyTimes : AbstractAnswersController {
    
    int clicks = 0;
    public int ClickCount = 5;
    public Sprite[] sprites;
    
    protected override void AnswerClickedUp(bool correct, GameObject o)
    {
        if (correct)
            NewClick(o);
        else
            AnswerWrong();
    }
    

    void NewClick(GameObject o)
    {
        Debug.Log(clicks);
        // With ClickCount 5 and three sprites, releases 5 and 10 show sprites 0 and 1, and release
        // 15 shows sprite 2 and starts the win one second later.
        if((++clicks % ClickCount)==0)
        {
            int status = clicks / ClickCount;
            if (status == sprites.Length)
                StartCoroutine("correct");
            else if (status > sprites.Length)
                return;
            o.GetComponent<SpriteRenderer>().sprite = sprites[status-1];
        }
    }
    IEnumerator correct()
    {
        yield return new WaitForSeconds(1);
        AnswerCorrect();
    }
}
