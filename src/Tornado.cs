/*
 * On the first shake, plays the tornado animation and reports a correct answer one second later;
 * any later shakes are ignored.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Tornado : ShakeDetector {
    public Animator tornado;
    private bool shaked;
    protected override void shake() {
        if(!shaked) {
            tornado.SetTrigger("Play");
            shaked = true;
            StartCoroutine("correct");
        }
    }

    private IEnumerator correct() {
    	yield return new WaitForSeconds(1);
    	AnswerCorrect();
    }
}
