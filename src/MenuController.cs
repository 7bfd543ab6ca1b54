using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuController : MonoBehaviour
{
    /// <summary>
    /// Starts from level 1 with the clock at zero.
    /// </summary>
    public static void NewGame()
    {
        PlayerPrefs.SetFloat("timeElapsed", 0);
        SceneLoader.LoadScene("1");
    }

    /// <summary>
    /// Plays the current level again; its clock starts from the time saved at the last win.
    /// </summary>
    public static void LastCheckpoint()
    {
        SceneLoader.LoadScene(SceneManager.GetActiveScene().name);
    }
}
