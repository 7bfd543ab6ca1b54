/*
 * Plays the engine's part: Setup resets Host, installs Build as the scene builder and registers
 * the popups as prefabs, so it must run before any scene loads. Build gives each level scene its
 * camera, HUD, SceneScaler and, for level "1", the answers. Touch, Tap and Wait drive the game
 * through Host frames, while Press calls a button's listeners without a frame. Show reads the HUD
 * texts, heart sprites and root objects named "(Clone)".
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The engine's part, since its scenes and prefabs are not written as files: the popups that
/// SceneController loads, each scene's objects, and a player's touches.
/// </summary>
public static class Scenes
{
    public static void Setup()
    {
        Host.Reset();
        Host.BuildScene = Build;
        Prefab("Default/red");
        Prefab("Default/TapToContinue/tapToContinue");
        Prefab("Default/pause/pause", "btnResume", "btnPlay", "btnCheckpoint");
        GameObject hint = Prefab("Default/hint/hint", "btnResume");
        Child(hint, "hintText").AddComponent<Text>();
        GameObject count = Child(hint, "count");
        count.tag = "txt";
        count.AddComponent<Text>();
        GameObject videoOrBuy = Prefab("Default/VideoOrBuy/VideoOrBuy", "btnUseHint", "btnVideo");
        UseHints useHints = videoOrBuy.AddComponent<UseHints>();
        // Buttons become children in the order Prefab got them, so child 0 is btnUseHint and child
        // 1 is btnVideo.
        videoOrBuy.transform.GetChild(0).GetComponent<Button>().onClick.AddListener(useHints.UseHint);
        UnityEvent video = videoOrBuy.transform.GetChild(1).GetComponent<Button>().onClick;
        video.AddListener(useHints.Video);
        // Listeners run in the order they were added, so the video button calls useHints.Video
        // before SceneController.instance.myhint.
        video.AddListener(() => SceneController.instance.myhint());
        Prefab("Default/GameOver/gameOver", "btnRestart", "btnHome");
        Prefab("Default/HintsPanel/HintsPanel");
    }

    static GameObject Prefab(string path, params string[] buttons)
    {
        // The object takes the last path segment as its name: "Default/pause/pause" gives "pause",
        // and its instance is "pause(Clone)", the name that Show and GameTest.Open look for.
        GameObject prefab = new GameObject(path.Split('/').Last());
        foreach (string button in buttons)
            Child(prefab, button).AddComponent<Button>();
        Host.AddPrefab(path, prefab);
        return prefab;
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    /// <summary>
    /// Every level has the camera and the HUD; level "1" adds its answers, "Menu" is empty.
    /// </summary>
    static void Build(string name)
    {
        if (name == "Menu")
            return;
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0, 0, -10);
        // With the 1920-pixel screen height, 2 * 9.6 / 1920 = 0.01 world units a pixel, which is
        // the 100 pixels a unit that At assumes.
        camera.AddComponent<Camera>().orthographicSize = 9.6f;
        new GameObject("levelText").AddComponent<Text>();
        new GameObject("timeText").AddComponent<Text>();
        for (int i = 1; i <= 3; i++)
            new GameObject("heart" + i).AddComponent<Image>().sprite = Resources.Load<Sprite>("Default/heart");
        new GameObject("btnPause").AddComponent<Button>();
        GameObject btnHint = new GameObject("btnHint");
        btnHint.AddComponent<Button>();
        btnHint.AddComponent<Animator>();
        GameObject scaler = new GameObject("SceneScaler");
        // OverlapCircle takes the collider with the lowest z, so at z 10 the scaler sorts after
        // the answers at z 0, and a tap on an answer hits the answer.
        scaler.transform.position = new Vector3(0, 0, 10);
        scaler.AddComponent<BoxCollider2D>();
        scaler.AddComponent<SceneController>();
        if (name == "1")
        {
            // At(2, 0) is pixel (740, 960), over this answer; At(-2, 0) is (340, 960), over the
            // wrong one.
            Answer("right", "RightAnswer", 2, 0);
            Answer("wrong", "answer", -2, 0);
            new GameObject("level").AddComponent<AnswersController>();
        }
    }

    /// <summary>
    /// An object with a 1x1 collider at world position x, y.
    /// </summary>
    public static GameObject Answer(string name, string tag, float x, float y)
    {
        GameObject answer = new GameObject(name) { tag = tag };
        answer.transform.position = new Vector3(x, y, 0);
        answer.AddComponent<BoxCollider2D>();
        return answer;
    }

    /// <summary>
    /// The screen pixel over world position x, y: 100 pixels a unit, (0, 0) in the middle.
    /// </summary>
    public static Vector2 At(float x, float y) => new Vector2(540 + 100 * x, 960 + 100 * y);

    public static void Touch(TouchPhase phase, Vector2 position, int finger = 0)
    {
        Input.touches = new[] { new Touch { phase = phase, position = position, fingerId = finger } };
        Host.Frame();
    }

    public static void Tap(Vector2 position)
    {
        // Only the Began frame sends OnMouseDown; the Ended touch reaches only code that reads
        // Input.touches in the second frame.
        Touch(TouchPhase.Began, position);
        Touch(TouchPhase.Ended, position);
    }

    /// <summary>
    /// No frame runs here. A missing or inactive button makes Find return null, and the call then
    /// throws NullReferenceException.
    /// </summary>
    public static void Press(string button) => GameObject.Find(button).GetComponent<Button>().onClick.Invoke();

    public static void Wait(float seconds)
    {
        // The loop runs while i < seconds / 0.02, so Wait(0.03) runs two frames (1.5), and any
        // positive wait runs at least one.
        for (int i = 0; i < seconds / Host.FrameTime; i++)
            Host.Frame();
    }

    /// <summary>
    /// What the screen shows: level label, time, hearts and the open popups.
    /// </summary>
    public static string Show()
    {
        if (GameObject.Find("SceneScaler") == null)
            return "scene " + SceneManager.GetActiveScene().name;
        // Placeholder sprites are named after their load path, so a heart whose path ends in
        // "broken" is shown as broken.
        var hearts = new[] { 1, 2, 3 }.Select(i => GameObject.Find("heart" + i).GetComponent<Image>().sprite.name.EndsWith("broken") ? "broken" : "whole");
        var popups = SceneManager.GetActiveScene().GetRootGameObjects().Where(g => g.name.EndsWith("(Clone)")).Select(g => g.name.Replace("(Clone)", ""));
        return string.Join(" | ", GameObject.Find("levelText").GetComponent<Text>().text, GameObject.Find("timeText").GetComponent<Text>().text,
            "hearts: " + string.Join(" ", hearts), "popups: " + string.Join(", ", popups));
    }
}
