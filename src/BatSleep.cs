using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Win by tilting the phone; tapping any answer counts as a mistake.
/// </summary>
public class BatSleep : AbstractAnswersController
{
	//Object to show when right answer
	public GameObject show;

	private bool answered = false;

    // Use this for initialization
    new void Start () {
        base.Start();
	}

	protected override void AnswerClicked(bool correct, GameObject o)
	{
		AnswerWrong();
	}

	// Update is called once per frame
	new void Update () {
        base.Update();	
		// acceleration.y above 0.8 means the device is tilted strongly; answered makes it fire
		// once.
		if(Input.acceleration.y > 0.8f && !answered)
		{
			StartCoroutine("correct");
			answered = true;
		}
    }

    IEnumerator correct()
    {
        show.SetActive(true);
        yield return new WaitForSeconds(1);
        AnswerCorrect();
    }
}
