/*
 * Checks how ducks move, through Duck 1 and, for joining, Duck 2. Each test runs frames on a fresh
 * scene with Random seeded. InLane puts Duck 1 straight into its lane at a chosen spot, already at
 * its target, so idling and joining are skipped.
 */
using UnityEngine;
using Xunit;

public class DuckTests : SceneTest
{
    [Fact]
    public void DucksIdleThenJoinTheirLanesAsTheScoreGrows()
    {
        DuckComponent first = scene.Ducks[0], second = scene.Ducks[1];
        // 120 frames are two seconds of game time at 1/60 s a frame.
        string log = Output(() => Frames(120));
        Assert.True(first.InTrack);
        Assert.Equal(0f, first.transform.position.y);
        Assert.Contains("sound: Duck 1", log);
        Assert.True(first.gameObject.GetComponent<Animator>().GetBool("IsMoving"));
        // below its JoinValue, a duck stays near its idle spot (5, 3)
        Assert.False(second.MovingToTrack);
        Assert.InRange(second.transform.position.x, 3f, 7f);
        Assert.InRange(second.transform.position.y, 2f, 4f);
        Assert.DoesNotContain("sound: Duck 2", log);

        scene.Score.Score = 3;
        Assert.Contains("sound: Duck 2", Output(() => Frames(120)));
        Assert.True(second.InTrack);
        Assert.Equal(1f, second.transform.position.y);
    }

    [Fact]
    public void DuckInItsLaneTurnsAtEachBoundAndFacesItsWay()
    {
        DuckComponent duck = InLane(new Vector3(3f, 0f, 0f));
        SpriteRenderer sprite = duck.gameObject.GetComponent<SpriteRenderer>();
        Frames(1);
        // Starting from x 3, the duck heads for the lane's other bound, -3, after one frame.
        Assert.Equal(new Vector3(-3f, 0f, 0f), duck.Target);
        Assert.False(sprite.flipX);
        // The cap of 600 frames stops a duck that never arrives from looping forever; the extra
        // frame lets it turn.
        for (int i = 0; i < 600 && duck.transform.position.x > -3f; i ++) Frames(1);
        Frames(1);
        Assert.Equal(new Vector3(3f, 0f, 0f), duck.Target);
        Assert.True(sprite.flipX);
    }

    [Fact]
    public void DuckAtABoundNowAndThenPausesUnderAnExclamationPointForANewSpeed()
    {
        DuckComponent duck = InLane(new Vector3(3f, 0f, 0f));
        // Pauses come at random, so the loop waits up to 20000 frames for the first exclamation
        // point.
        for (int i = 0; i < 20000 && Particles("Exclamation point").Length == 0; i ++) Frames(1);
        Vector3 at = duck.transform.position;
        Assert.Equal(at + new Vector3(0f, 0.75f), Assert.Single(Particles("Exclamation point")).transform.position);
        Assert.Equal(0f, duck.Speed);
        Frames(30);
        Assert.Equal(at, duck.transform.position);
        // Between 30 and 70 frames after the pause began, the duck has a new speed of 4 to 6 and
        // is moving again.
        Frames(40);
        Assert.InRange(duck.Speed, 4f, 6f);
        Assert.NotEqual(at, duck.transform.position);
    }

    DuckComponent InLane(Vector3 position)
    {
        DuckComponent duck = scene.Ducks[0];
        duck.InTrack = true;
        duck.MovingToTrack = true;
        duck.transform.position = position;
        duck.Target = position;
        return duck;
    }
}
