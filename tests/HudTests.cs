/*
 * Drives the in-game HUD through the shared GameTest helpers and checks the result. Each test
 * starts a game with MenuController.NewGame or loads a level with SceneLoader.LoadScene, then taps
 * world positions, presses named buttons and advances time with Scenes.Wait. It then checks open
 * panels, broken hearts, displayed texts, sounds, vibrations and stored PlayerPrefs values. The
 * tests cover lives, the clock, the pause menu, restarting, the hint button's shake and the limits
 * on stored and video hints.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class HudTests : GameTest
{
    /// <summary>
    /// Reads the popup text first and then presses resume, so each call leaves the popup closed
    /// before the next button press.
    /// </summary>
    static string HintText()
    {
        string text = Text("hintText");
        Scenes.Press("btnResume");
        return text;
    }

    [Fact]
    public void FirstLevelCostsAHeartForAWrongTapAndWinsOnTheRightOne()
    {
        MenuController.NewGame();
        Scenes.Wait(1);
        // On level one, (-2, 0) is a wrong spot and (2, 0) is the right one, as the assertions
        // that follow show.
        Scenes.Tap(Scenes.At(-2, 0));
        Assert.True(Broken(1));
        Assert.False(Broken(2));
        Assert.Equal(1, Handheld.vibrations);
        Assert.True(Open("red"));
        Assert.Equal(new[] { "Error" }, AudioSource.played);
        Scenes.Tap(Scenes.At(2, 0));
        Assert.True(Open("tapToContinue"));
        Assert.Contains("Win", AudioSource.played);
        // The stored time on winning is about the one second waited above, so the range allows a
        // little over one second.
        Assert.InRange(PlayerPrefs.GetFloat("timeElapsed"), 1, 1.2f);
        // After the win, another wrong tap does not break a second heart.
        Scenes.Tap(Scenes.At(-2, 0));
        Assert.False(Broken(2));
    }

    [Fact]
    public void ClockStopsWhilePausedAndGoesOnWithTheHeartsInTheNextLevel()
    {
        MenuController.NewGame();
        Assert.Equal("1 OF 80", Text("levelText"));
        Scenes.Wait(2.5f);
        // The clock drops fractions, so 2.5 seconds shows as two.
        Assert.Equal("00:00:02", Text("timeText"));
        Scenes.Press("btnPause");
        Scenes.Wait(5);
        // Five seconds spent paused do not move the clock.
        Assert.Equal("00:00:02", Text("timeText"));
        Scenes.Press("btnResume");
        Assert.False(Open("pause"));
        Scenes.Tap(Scenes.At(-2, 0));
        Scenes.Wait(1);
        Scenes.Tap(Scenes.At(2, 0));
        SceneLoader.LoadScene("2");
        Assert.Equal("2 OF 80", Text("levelText"));
        // Loading level two directly keeps the heart broken on level one.
        Assert.True(Broken(1));
        Scenes.Wait(1);
        // The clock resumes from the earlier time: 2.5 + 1 + 1 = 4.5 seconds, shown as 00:00:04.
        Assert.Equal("00:00:04", Text("timeText"));
    }

    [Fact]
    public void ThirdMistakeEndsTheGameWithRestartAndHome()
    {
        MenuController.NewGame();
        // Three wrong taps use up all three hearts.
        for (int i = 0; i < 3; i++)
            Scenes.Tap(Scenes.At(-2, 0));
        Assert.True(Broken(3));
        Assert.True(Open("gameOver"));
        Scenes.Press("btnRestart");
        Assert.False(Open("gameOver"));
        Assert.False(Broken(1));
        for (int i = 0; i < 3; i++)
            Scenes.Tap(Scenes.At(-2, 0));
        Scenes.Press("btnHome");
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void PausePlayStartsLevelOneAtZeroAndCheckpointPlaysTheLevelAgain()
    {
        // A stored 100 seconds appears as 00:01:40 after the checkpoint, and the three seconds
        // spent on level five before the checkpoint do not show.
        PlayerPrefs.SetFloat("timeElapsed", 100);
        SceneLoader.LoadScene("5");
        Scenes.Wait(3);
        Scenes.Press("btnPause");
        Scenes.Press("btnCheckpoint");
        Scenes.Wait(0.5f);
        Assert.Equal("5 OF 80", Text("levelText"));
        Assert.Equal("00:01:40", Text("timeText"));
        Scenes.Press("btnPause");
        // Play from the pause menu goes back to level one with the clock at zero.
        Scenes.Press("btnPlay");
        Scenes.Wait(0.5f);
        Assert.Equal("1 OF 80", Text("levelText"));
        Assert.Equal("00:00:00", Text("timeText"));
    }

    [Fact]
    public void HintButtonOpensItsPopupAndShakesOnANewDay()
    {
        MenuController.NewGame();
        Animator animator = GameObject.Find("btnHint").GetComponent<Animator>();
        Scenes.Wait(5.1f);
        // With no Day or Hour stored for today, the hint button plays its shake after just over
        // five seconds.
        Assert.Equal(new[] { "Shake" }, animator.played);
        Scenes.Press("btnHint");
        Assert.True(Open("VideoOrBuy"));
        Assert.Equal(0, Time.timeScale);
        Assert.True(SceneController.instance.isPaused());

        // Storing today's Day and Hour stops the shake on the next game.
        PlayerPrefs.SetInt("Day", System.DateTime.Now.Day);
        PlayerPrefs.SetInt("Hour", System.DateTime.Now.Hour);
        MenuController.NewGame();
        // The hint popup left Time.timeScale at 0, so it is set back to 1 before waiting.
        Time.timeScale = 1;
        Scenes.Wait(5.1f);
        Assert.Empty(GameObject.Find("btnHint").GetComponent<Animator>().played);
    }

    [Fact]
    public void StoredHintsShowTheTextAndWhatIsLeftUntilNoneAreLeft()
    {
        MenuController.NewGame();
        PlayerPrefs.SetInt("Hints", 2);
        Scenes.Press("btnHint");
        // Using one of two stored hints leaves "1" in the object tagged txt.
        Scenes.Press("btnUseHint");
        Assert.Equal("1", GameObject.FindGameObjectWithTag("txt").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal("This is a hint text", HintText());
        SceneController.instance.Hinted();
        // After Hinted, the popup shows the remaining count instead of the hint text.
        Assert.Equal("1", HintText());
        PlayerPrefs.SetInt("Hints", 0);
        Scenes.Press("btnUseHint");
        // With no hints left, using a hint opens the panel for getting more.
        Assert.True(Open("HintsPanel"));
    }

    [Fact]
    public void VideoHintsAreCountedAtTheVideosEndAtMostThreeADayFifteenMinutesApart()
    {
        MenuController.NewGame();
        Scenes.Press("btnHint");
        Scenes.Press("btnVideo");
        Assert.Contains("analytics: hint click", Debug.logs);
        Assert.StartsWith("Watch video", HintText());
        Scenes.Press("btnVideo");
        // A second video right away is refused, and the minute count can be 14 or 15 depending on
        // when the minute turns.
        Assert.Matches("^Next hint will be available in 1[45] minutes$", HintText());
        for (int i = 0; i < 2; i++)
        {
            // Resetting lasthintminute lifts the fifteen-minute gap, so these two presses count as
            // the second and third videos.
            PlayerPrefs.SetInt("lasthintminute", 0);
            Scenes.Press("btnVideo");
            Assert.StartsWith("Watch video", HintText());
        }
        PlayerPrefs.SetInt("lasthintminute", 0);
        Scenes.Press("btnVideo");
        // A fourth video on the same day is refused until tomorrow.
        Assert.Equal("Next hint will be available tomorrow", HintText());
    }

    [Fact]
    public void TimescaleSetterPausesAndResumes()
    {
        MenuController.NewGame();
        TimescaleSetter setter = new GameObject("setter").AddComponent<TimescaleSetter>();
        // With the time scale at zero, a wrong tap costs no heart.
        setter.SetTimeScale(0);
        Scenes.Tap(Scenes.At(-2, 0));
        Assert.False(Broken(1));
        setter.SetTimeScale(1);
        Scenes.Tap(Scenes.At(-2, 0));
        Assert.True(Broken(1));
    }
}
