/*
 * Relays UI calls to the shared SceneController's two hint methods.
 */
using UnityEngine;

public class UseHints : MonoBehaviour {

    public void UseHint() {
        SceneController.instance.UseHint();
    }

    public void Video() {
    	SceneController.instance.hint();
    }
}
