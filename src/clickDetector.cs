using UnityEngine;

public class clickDetector : AbstractAnswersController {
	/// <summary>
	/// Static, so the count is shared by every instance; it starts again after a win.
	/// </summary>
	private static int clicks = 0;

	void OnMouseDown(){
		if(this.gameObject.CompareTag("PartialCorrectanswer")){
			clicks++;
		}
		else{
			AnswerWrong();
			clicks =0;
		}
		if(clicks >= 3){
				clicks = 0;
				AnswerCorrect();}
	}
}
