using UnityEngine;

public class clickDetector : AbstractAnswersController {
	/// <summary>
	/// Static, so the count is shared by every instance and persists across scenes.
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
				AnswerCorrect();}
	}
}
