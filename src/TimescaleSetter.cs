/*
 * Sets Unity's global time scale and marks the scene paused unless the scale is exactly 1.
 */
using UnityEngine;

public class TimescaleSetter : MonoBehaviour {
	public void SetTimeScale(float fl) {
		Time.timeScale = fl;
		if(fl == 1.0f) {
			SceneController.instance.paused = false;
		} else {
			SceneController.instance.paused = true;
		}
	}
}
