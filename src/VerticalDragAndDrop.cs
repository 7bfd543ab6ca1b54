/*
 * The needle must be released over the heystack's collider: pressing the needle stores its
 * position, releasing over the heystack plays its animation and then reports correct, and
 * releasing anywhere else returns the needle and reports wrong.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class VerticalDragAndDrop : AbstractAnswersController {
	public GameObject heystack;
	public GameObject needle;

	private Vector2 initialPos;
	private Vector2 diffPos;

    protected override void AnswerClicked(bool correct, GameObject o, Vector2 pos) {
    	if (o.Equals(needle)) {
    		diffPos = pos - (Vector2)o.transform.position;	
    		initialPos = o.transform.position;
    	}
        // Any press on an object not flagged correct reports wrong at once.
        if (!correct) AnswerWrong();
    }

    protected override void AnswerClickedUp(bool correct, GameObject o, Vector2 pos){

    	if (!o.Equals(needle)) return;
    	if (heystack.GetComponent<BoxCollider2D>().OverlapPoint(pos)) {
    		heystack.GetComponent<Animator>().SetTrigger("Play");
    		// Waits for the length of the layer-0 state that is current when the trigger is set.
    		StartCoroutine(Correct(heystack.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length));
    	} else {
    		// initialPos holds the position recorded on the last press of the needle.
    		o.transform.position = initialPos;
    		AnswerWrong();

    	}
    }

    private IEnumerator Correct(float seconds) {
        yield return new WaitForSeconds(seconds);
        AnswerCorrect();
    }
}
