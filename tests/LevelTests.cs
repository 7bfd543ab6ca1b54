/*
 * Builds each puzzle-level component with Level<T>, places objects with Scenes.Answer (name, tag,
 * x, y), and drives it with taps, touch phases, tilt, frames and waited time. Objects tagged
 * "answer" cost a heart when touched wrongly, and "RightAnswer" objects are the targets. Each test
 * first checks that a wrong move breaks a heart and then plays the winning move, which opens
 * tapToContinue. The helpers Finger, Drag, DropOutside and Art build the touch, drag and sprite
 * input the tests share.
 */
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    /// <summary>
    /// Builds a Began touch for one finger, used to put several fingers in Input.touches at the
    /// same time.
    /// </summary>
    static Touch Finger(int id, float x, float y) => new Touch { phase = TouchPhase.Began, fingerId = id, position = Scenes.At(x, y) };

    static void Drag(float fromX, float fromY, float toX, float toY)
    {
        Scenes.Touch(TouchPhase.Began, Scenes.At(fromX, fromY));
        Scenes.Touch(TouchPhase.Moved, Scenes.At(toX, toY));
        Scenes.Touch(TouchPhase.Ended, Scenes.At(toX, toY));
    }

    /// <summary>
    /// Drags the needle from (-2, 0) away from the haystack: it must snap back and cost a heart.
    /// </summary>
    static void DropOutside(GameObject needle)
    {
        Drag(-2, 0, 0, -3);
        Assert.Equal(-2, needle.transform.position.x);
        Assert.True(Broken(1));
    }

    /// <summary>
    /// Loads a sprite by resource name; the tests later compare sprite.name against these names.
    /// </summary>
    static Sprite Art(string name) => Resources.Load<Sprite>(name);

    [Fact]
    public void AnswerSimulWinsOnlyWithBothTargetsHeldAtOnce()
    {
        Level<AnswerSimul>();
        Scenes.Answer("a", "RightAnswer", -2, 0);
        Scenes.Answer("b", "RightAnswer", 2, 0);
        Scenes.Answer("wrong", "answer", 0, 3);
        Scenes.Tap(Scenes.At(0, 3));
        Assert.True(Broken(1));
        // Tapping both targets one after the other does not win.
        Scenes.Tap(Scenes.At(-2, 0));
        Scenes.Tap(Scenes.At(2, 0));
        Assert.False(Open("tapToContinue"));
        // Both fingers are down in the same frame, so one frame is enough to win.
        Input.touches = new[] { Finger(0, -2, 0), Finger(1, 2, 0) };
        Host.Frame();
        Assert.True(Open("tapToContinue"));
    }

    [Fact]
    public void BatSleepShowsTheBatWhenUpsideDownAndWinsASecondLater()
    {
        BatSleep level = Level<BatSleep>();
        level.show = new GameObject("bat");
        level.show.SetActive(false);
        Scenes.Answer("wrong", "answer", 0, 0);
        Scenes.Tap(Scenes.At(0, 0));
        Assert.True(Broken(1));
        // Upward acceleration stands for the phone held upside down: the bat shows by 0.5 seconds,
        // but the win comes only after another 0.6 seconds.
        Input.acceleration = new Vector3(0, 1, 0);
        Scenes.Wait(0.5f);
        Assert.True(level.show.activeSelf);
        Assert.False(Open("tapToContinue"));
        Scenes.Wait(0.6f);
        Assert.True(Open("tapToContinue"));
    }

    [Fact]
    public void BrustBaloonsWinsOnOneStrokeAcrossThreeBalloons()
    {
        Level<BrustBaloons>();
        // The balloons sit at x = -2, 0 and 2.
        for (int i = -1; i <= 1; i++)
            Scenes.Answer("balloon" + i, "answer", 2 * i, 0);
        Scenes.Tap(Scenes.At(-2, 0));
        Assert.True(Broken(1));
        // A stroke that starts off the balloons and ends on one also costs a heart.
        Drag(-2, 3, -2, 0);
        Assert.True(Broken(2));
        // A single stroke that began on the first balloon and moves across all three wins only
        // when it reaches the third.
        Scenes.Touch(TouchPhase.Began, Scenes.At(-2, 0));
        Scenes.Touch(TouchPhase.Moved, Scenes.At(0, 0));
        Assert.False(Open("tapToContinue"));
        Scenes.Touch(TouchPhase.Moved, Scenes.At(2, 0));
        Assert.True(Open("tapToContinue"));
    }

    [Fact]
    public void ClickInOrderRevealsTheNextTargetAndWinsOnTheLast()
    {
        ClickInOrder level = Level<ClickInOrder>();
        level.order = new[] { Scenes.Answer("a", "RightAnswer", -2, 0), Scenes.Answer("b", "RightAnswer", 0, 0), Scenes.Answer("c", "RightAnswer", 2, 0) };
        // b and c start hidden, and tapping the hidden b below costs no heart.
        level.order[1].SetActive(false);
        level.order[2].SetActive(false);
        Scenes.Answer("wrong", "answer", 0, 3);
        Scenes.Tap(Scenes.At(0, 0));
        Assert.False(Broken(1));
        Scenes.Tap(Scenes.At(0, 3));
        Assert.True(Broken(1));
        Scenes.Tap(Scenes.At(-2, 0));
        // Tapping a hides it, and tapping b then reveals c.
        Assert.False(level.order[0].activeSelf);
        Scenes.Tap(Scenes.At(0, 0));
        Assert.True(level.order[2].activeSelf);
        Scenes.Tap(Scenes.At(2, 0));
        Assert.True(Open("tapToContinue"));
    }

    [Fact]
    public void ClickManyTimesShowsTheNextSpriteEveryCountAndWinsASecondAfterTheLast()
    {
        ClickManyTimes level = Level<ClickManyTimes>();
        // With ClickCount 2, the sprite changes on every second tap: nothing after the first tap,
        // sprites[0] after the second and sprites[1] after the fourth. The win follows about a
        // second later.
        level.ClickCount = 2;
        level.sprites = new[] { Art("cracked"), Art("broken") };
        SpriteRenderer egg = Scenes.Answer("egg", "RightAnswer", 0, 0).AddComponent<SpriteRenderer>();
        Scenes.Answer("wrong", "answer", 0, 3);
        Scenes.Tap(Scenes.At(0, 3));
        Assert.True(Broken(1));
        Scenes.Tap(Scenes.At(0, 0));
        Assert.Null(egg.sprite);
        Scenes.Tap(Scenes.At(0, 0));
        Assert.Equal("cracked", egg.sprite.name);
        Scenes.Tap(Scenes.At(0, 0));
        Scenes.Tap(Scenes.At(0, 0));
        Assert.Equal("broken", egg.sprite.name);
        Assert.False(Open("tapToContinue"));
        Scenes.Wait(1.1f);
        Assert.True(Open("tapToContinue"));
    }

    [Fact]
    public void ClickSequenceChangesTheSpriteAtEachStepAndWinsAtTheEnd()
    {
        ClickSequence level = Level<ClickSequence>();
        // Both buttons are tagged "answer", so only their order decides what is right: tapping b
        // first costs a heart.
        level.ButtonsSequence = new[] { Scenes.Answer("a", "answer", -2, 0), Scenes.Answer("b", "answer", 2, 0) };
        level.SpritesSequence = new[] { Art("step0"), Art("step1"), Art("step2") };
        level.SpriteToChange = new GameObject("picture").AddComponent<SpriteRenderer>();
        Scenes.Tap(Scenes.At(2, 0));
        Assert.True(Broken(1));
        Scenes.Tap(Scenes.At(-2, 0));
        // Each correct step shows the next sprite, step1 and then step2, and the last step wins.
        Assert.Equal("step1", level.SpriteToChange.sprite.name);
        Scenes.Tap(Scenes.At(2, 0));
        Assert.Equal("step2", level.SpriteToChange.sprite.name);
        Assert.True(Open("tapToContinue"));
    }

    [Fact]
    public void ClickSeveralTimesCountsAgainAfterALongGap()
    {
        ClickSeveralTimes level = Level<ClickSeveralTimes>();
        // ClickLength 3 needs three taps in a row. The one-second pause after two taps starts the
        // count over, so a third tap is needed after the pause.
        level.ClickLength = 3;
        Scenes.Answer("drum", "RightAnswer", 0, 0);
        Scenes.Answer("wrong", "answer", 0, 3);
        Scenes.Tap(Scenes.At(0, 3));
        Assert.True(Broken(1));
        Scenes.Tap(Scenes.At(0, 0));
        Scenes.Tap(Scenes.At(0, 0));
        Scenes.Wait(1);
        Scenes.Tap(Scenes.At(0, 0));
        Scenes.Tap(Scenes.At(0, 0));
        Assert.False(Open("tapToContinue"));
        Scenes.Tap(Scenes.At(0, 0));
        Assert.True(Open("tapToContinue"));
    }

    [Fact]
    public void DeletePartFadesTheRightObjectByStepAndWinsAtZero()
    {
        // A step of 0.5 lowers the dirt's alpha by 0.5 on each move over it: one move leaves 0.5
        // and the second reaches zero and wins.
        Level<DeletePart>().step = 0.5f;
        SpriteRenderer dirt = Scenes.Answer("dirt", "RightAnswer", 0, 0).AddComponent<SpriteRenderer>();
        Scenes.Answer("wrong", "answer", 0, 3);
        Scenes.Tap(Scenes.At(0, 3));
        Assert.True(Broken(1));
        Scenes.Touch(TouchPhase.Began, Scenes.At(0, 0));
        Scenes.Touch(TouchPhase.Moved, Scenes.At(0.1f, 0));
        Assert.Equal(0.5f, dirt.color.a);
        Assert.False(Open("tapToContinue"));
        Scenes.Touch(TouchPhase.Moved, Scenes.At(0.2f, 0));
        Assert.True(Open("tapToContinue"));
    }

    [Fact]
    public void DragAndDropSnapsTheNeedleBackOutsideTheHaystackAndWinsInside()
    {
        DragAndDrop level = Level<DragAndDrop>();
        level.needle = Scenes.Answer("needle", "RightAnswer", -2, 0);
        // The haystack is Untagged, so touching it is neither a right nor a wrong answer.
        level.heystack = Scenes.Answer("heystack", "Untagged", 2, 3);
        DropOutside(level.needle);
        Scenes.Touch(TouchPhase.Began, Scenes.At(-2, 0));
        Scenes.Touch(TouchPhase.Moved, Scenes.At(2, 3));
        // While being dragged, the needle follows the finger to y = 3 within three decimal places.
        Assert.Equal(3, level.needle.transform.position.y, 3);
        Scenes.Touch(TouchPhase.Ended, Scenes.At(2, 3));
        // Releasing the needle over the haystack wins.
        Assert.True(Open("tapToContinue"));
    }

    [Fact]
    public void DragAndFindCostsAHeartOnlyForAWrongObjectNotMoved()
    {
        Level<DragAndFind>();
        Scenes.Answer("right", "RightAnswer", 2, 0).AddComponent<Draggable>();
        GameObject wrong = Scenes.Answer("wrong", "answer", -2, 0);
        wrong.AddComponent<Draggable>();
        Scenes.Tap(Scenes.At(-2, 0));
        Assert.True(Broken(1));
        // Dragging the wrong object moves it to y = 3 and, unlike a tap, costs no further heart.
        Drag(-2, 0, -2, 3);
        Assert.Equal(3, wrong.transform.position.y, 3);
        Assert.False(Broken(2));
        Scenes.Tap(Scenes.At(2, 0));
        Assert.True(Open("tapToContinue"));
    }

    [Fact]
    public void RocketRiderSendsTheRocketBackFromAWallAndWinsAtTheGoal()
    {
        RocketRider level = Level<RocketRider>();
        // The level's own object carries the path sprite, a solid collider at (3, 0) as a wall,
        // and a trigger collider at (0, 5) as the goal.
        SpriteRenderer path = level.gameObject.AddComponent<SpriteRenderer>();
        level.gameObject.AddComponent<BoxCollider2D>().offset = new Vector2(3, 0);
        BoxCollider2D goal = level.gameObject.AddComponent<BoxCollider2D>();
        goal.offset = new Vector2(0, 5);
        goal.isTrigger = true;
        level.rocket = Scenes.Answer("rocket", "RightAnswer", 0, 0);
        level.rocket.AddComponent<Draggable>();
        Scenes.Touch(TouchPhase.Began, Scenes.At(0, 0));
        // Holding the rocket for 0.6 seconds fades the path to zero alpha.
        Scenes.Wait(0.6f);
        Assert.True(path.color.a <= 0);
        Scenes.Touch(TouchPhase.Moved, Scenes.At(3, 0));
        Scenes.Touch(TouchPhase.Ended, Scenes.At(3, 0));
        // Hitting the wall sends the rocket back to x = 0, costs a heart and brings the path back
        // to full alpha.
        Assert.Equal(0, level.rocket.transform.position.x);
        Assert.True(Broken(1));
        Assert.Equal(1, path.color.a);
        Drag(0, 0, 0, 5);
        // One more frame passes after the drag to the goal before the win is checked.
        Host.Frame();
        Assert.True(Open("tapToContinue"));
    }

    [Fact]
    public void TornadoPlaysOnAShakeAndWinsASecondLater()
    {
        Tornado level = Level<Tornado>();
        level.tornado = new GameObject("tornado").AddComponent<Animator>();
        // Holding a plain downward reading for half a second does not start the tornado.
        Input.acceleration = new Vector3(0, -1, 0);
        Scenes.Wait(0.5f);
        Assert.Empty(level.tornado.played);
        // A reading of (2, 1, 0) counts as a shake and starts the animation in the next frame, and
        // the win follows after about a second.
        Input.acceleration = new Vector3(2, 1, 0);
        Host.Frame();
        Assert.Equal(new[] { "Play" }, level.tornado.played);
        Scenes.Wait(1.1f);
        Assert.True(Open("tapToContinue"));
    }

    [Fact]
    public void TypeWolfPlaysTheLettersInOrderAndResetsOnAWrongOne()
    {
        TypeWolf level = Level<TypeWolf>();
        level.Length = 4;
        level.animator = new GameObject("wolf").AddComponent<Animator>();
        // The keys sit at x = 1 to 4 with values "1" to "4", and Length 4 makes the word four keys
        // long.
        for (int i = 1; i <= 4; i++)
            Scenes.Answer("key" + i, "RightAnswer", i, 0).AddComponent<GameButton>().value = i.ToString();
        Scenes.Tap(Scenes.At(2, 0));
        Assert.True(Broken(1));
        Scenes.Touch(TouchPhase.Began, Scenes.At(1, 0));
        // A held key shrinks to 0.9 scale and returns to 1 when released.
        Assert.Equal(0.9f, GameObject.Find("key1").transform.localScale.x, 3);
        Scenes.Touch(TouchPhase.Ended, Scenes.At(1, 0));
        Assert.Equal(1, GameObject.Find("key1").transform.localScale.x);
        Scenes.Tap(Scenes.At(2, 0));
        Scenes.Tap(Scenes.At(3, 0));
        // After the wrong tap and keys 1 to 3, the animator has recorded Reset and then one letter
        // for each key. Key 4 completes the word and wins.
        Assert.Equal(new[] { "Reset", "O", "L", "F" }, level.animator.played);
        Assert.False(Open("tapToContinue"));
        Scenes.Tap(Scenes.At(4, 0));
        Assert.True(Open("tapToContinue"));
    }

    [Fact]
    public void VerticalDragAndDropWinsAfterTheHaystackAnimation()
    {
        VerticalDragAndDrop level = Level<VerticalDragAndDrop>();
        level.needle = Scenes.Answer("needle", "RightAnswer", -2, 0);
        level.heystack = Scenes.Answer("heystack", "Untagged", 2, 3);
        Animator animator = level.heystack.AddComponent<Animator>();
        // The haystack's Play clip lasts two seconds, and the win waits for it: not at 1.5
        // seconds, but by 2.1 seconds.
        animator.lengths["Play"] = 2;
        DropOutside(level.needle);
        Drag(-2, 0, 2, 3);
        Assert.Equal(new[] { "Play" }, animator.played);
        Scenes.Wait(1.5f);
        Assert.False(Open("tapToContinue"));
        Scenes.Wait(0.6f);
        Assert.True(Open("tapToContinue"));
    }

    [Fact]
    public void ClickDetectorWinsOnThreePartialAnswersAndStartsAgainOnAnother()
    {
        SceneLoader.LoadScene("2");
        for (int i = -1; i <= 1; i++)
            Scenes.Answer("part" + i, "PartialCorrectanswer", 2 * i, 0).AddComponent<clickDetector>();
        Scenes.Answer("other", "Untagged", 0, 3).AddComponent<clickDetector>();
        Scenes.Tap(Scenes.At(-2, 0));
        Scenes.Tap(Scenes.At(0, 0));
        // Tapping the Untagged object after two parts costs a heart and starts the part count
        // over, so all three parts are needed afterwards.
        Scenes.Tap(Scenes.At(0, 3));
        Assert.True(Broken(1));
        Scenes.Tap(Scenes.At(-2, 0));
        Scenes.Tap(Scenes.At(0, 0));
        Assert.False(Open("tapToContinue"));
        Scenes.Tap(Scenes.At(2, 0));
        Assert.True(Open("tapToContinue"));
        // After reloading the level, tapping one part on its own does not win.
        SceneLoader.LoadScene("2");
        Scenes.Answer("part", "PartialCorrectanswer", 0, 0).AddComponent<clickDetector>();
        Scenes.Tap(Scenes.At(0, 0));
        Assert.False(Open("tapToContinue"));
    }
}
