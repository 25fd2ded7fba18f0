/*
 * Checks the score text and how long particles live, using the Storage prefabs and the Click and
 * Frames helpers.
 */
using UnityEngine;
using Xunit;

public class ScoreAndParticleTests : SceneTest
{
    [Fact]
    public void ScoreTextShowsTheScore()
    {
        scene.GameState.GameState = 1;
        Click();
        // 40 frames let the knife finish its climb of about 33 frames and score once.
        Frames(40);
        Assert.Equal(1, scene.Score.Score);
        Assert.Equal("1", scene.Text.text);
    }

    [Theory]
    // at every 20 points, while TextSeq has rows left, the figure the code writes there
    [InlineData(20, 210, "210")]
    // past the last row, the score
    [InlineData(60, 1830, "60")]
    public void ScoreTextAtEveryTwentyPoints(int score, double cumScore, string text)
    {
        scene.Score.Score = score;
        scene.Score.CumScore = cumScore;
        Frames(1);
        Assert.Equal(text, scene.Text.text);
    }

    [Fact]
    public void ParticleIsDestroyedOnceItsLifetimeRunsOut()
    {
        Object.Instantiate(scene.Storage.PrefabOrangeBits);
        Frames(29);
        Assert.Single(Particles("Orange bits"));
        // 0.5 s is 30 frames at 1/60 s, so the clone is still there after 29 frames and gone by
        // 32.
        Frames(3);
        Assert.Empty(Particles("Orange bits"));
    }

    [Fact]
    public void ParticlesDoNotAgeWhilePaused()
    {
        Escape();
        Object.Instantiate(scene.Storage.PrefabOrangeBits);
        // A pause sets timeScale to 0, so deltaTime is 0 and the clone never ages.
        Frames(100);
        Assert.Single(Particles("Orange bits"));
    }
}
