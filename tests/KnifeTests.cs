/*
 * Checks the knife's throw, its flight and the two ways a flight ends: passing the top scores, and
 * meeting a duck ends the round. Each test starts in play, state 1.
 */
using UnityEngine;
using Xunit;

public class KnifeTests : SceneTest
{
    [Fact]
    public void ClickInPlayThrowsTheKnifeWithOneSoundAThrow()
    {
        scene.GameState.GameState = 1;
        Assert.Contains("sound: Knife", Output(Click));
        Assert.True(scene.Knife.Sent);
        // a click while it flies plays nothing new
        Assert.DoesNotContain("sound: Knife", Output(Click));
        Assert.True(scene.Knife.Sent);
    }

    [Fact]
    public void KnifeFliesAtItsSpeedAndScoresPastTheTop()
    {
        scene.GameState.GameState = 1;
        scene.Score.Score = 2;
        scene.Score.CumScore = 3;
        Click();
        // The first frame moves it 15 units a second for 1/60 s, from -4 to -3.75.
        Assert.Equal(-4f + 15f / 60f, scene.Knife.transform.position.y, 3);
        int frames = 1;
        for (; scene.Knife.Sent && frames < 100; frames ++) Frames(1);
        // 8 units up at 15 a second
        Assert.InRange(frames, 32, 34);
        Assert.Equal(new Vector3(0f, -4f, 0f), scene.Knife.transform.position);
        Assert.Equal(3, scene.Score.Score);
        // Score 2 becomes 3 and CumScore 3 becomes 6, so CumScore grows by the new score.
        Assert.Equal(6, scene.Score.CumScore);
        Assert.Equal(new Vector3(0f, 4f, 0f), Assert.Single(Particles("Orange bits")).transform.position);
    }

    [Fact]
    public void KnifeMeetingADuckEndsTheRound()
    {
        scene.GameState.GameState = 1;
        DuckComponent duck = scene.Ducks[2];
        duck.transform.position = new Vector3(0f, 0f, 0f);
        duck.FreezeTime = 10f;
        Click();
        // 30 frames are enough for the knife to rise the 4 units to the duck at the origin.
        string log = Output(() => Frames(30));
        Assert.Contains("game over!", log);
        Assert.Equal(0, scene.GameState.GameState);
        Assert.False(duck.gameObject.GetComponent<SpriteRenderer>().enabled);
        Assert.True(duck.FreezeTime > 90f);
        Assert.False(scene.Knife.Sent);
        Assert.Equal(new Vector3(0f, -4f, 0f), scene.Knife.transform.position);
        Assert.Equal(0, scene.Score.Score);
        Assert.Equal(duck.transform.position, Assert.Single(Particles("Green feathers")).transform.position);
    }
}
