using UnityEngine;
using Xunit;

public class HudTests : GameTest
{
    [Fact]
    public void FirstLevelCostsAHeartForAWrongTapAndWinsOnTheRightOne()
    {
        MenuController.NewGame();
        Scenes.Wait(1);
        Scenes.Tap(Scenes.At(-2, 0));
        Assert.True(Broken(1));
        Assert.False(Broken(2));
        Scenes.Tap(Scenes.At(2, 0));
        Assert.True(Open("tapToContinue"));
        Assert.True(SceneController.instance.isPaused());
        Assert.InRange(PlayerPrefs.GetFloat("timeElapsed"), 1, 1.2f);
    }
}
