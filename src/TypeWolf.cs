/*
 * Requires answer buttons to be pressed in numbered order, firing one animation trigger per step
 * and reporting correct once Length steps are done.
 */
using UnityEngine;

public class TypeWolf : AbstractAnswersController {
    public Animator animator;
    public int Length;

    private int index = 0;
    private string[] animations = new string[]{"O", "L", "F"};

    protected override void AnswerClicked(bool correct, GameObject o) {
    	// Clicks flagged incorrect are ignored here.
    	if (correct) {
    		GameButton btn = o.GetComponent<GameButton>();
    		index++;
            // The button's value must equal the new count, so with Length 3 the presses "1", "2",
            // "3" succeed, while pressing "2" first resets to zero.
            if(!index.ToString().Equals(btn.value)) {
                index=0;
                animator.SetTrigger("Reset");
                AnswerWrong();
            } else if (index == Length) {
                AnswerCorrect();
            } else {
                // index is at least 1 here, so index 1 fires "O" and index 2 fires "L".
                animator.SetTrigger(animations[index - 1]);
            }
        } 
    }
}
