using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the engine afresh, with whole hearts (the count is static, as in the game).
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Scenes.Setup();
        typeof(SceneController).GetField("hearts_broken", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
    }

    protected static bool Open(string popup) => GameObject.Find(popup + "(Clone)") != null;

    protected static bool Broken(int heart) => GameObject.Find("heart" + heart).GetComponent<Image>().sprite.name == "Default/heart_broken";

    protected static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;

    /// <summary>
    /// A level scene: the HUD, with the controller on its own object.
    /// </summary>
    protected static T Level<T>() where T : AbstractAnswersController, new()
    {
        SceneLoader.LoadScene("2");
        return new GameObject("level").AddComponent<T>();
    }
}
