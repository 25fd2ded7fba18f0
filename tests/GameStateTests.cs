/*
 * Checks the game-state changes that clicks and Escape cause, and which screens appear on the
 * canvas in each state. Click and Escape press their input and run one frame. The states seen here
 * are 2 for the menu, 1 for play, 0 after game over, and 3 for the single frame between a click
 * after game over and play.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameStateTests : SceneTest
{
    [Fact]
    public void ClickInTheMenuStartsPlay()
    {
        Frames(1);
        Assert.Equal(2, scene.GameState.GameState);
        Click();
        Assert.Equal(1, scene.GameState.GameState);
        Assert.False(scene.Knife.Sent);
    }

    [Fact]
    public void ClickAfterGameOverResetsTheDucksAndScoreAndResumesPlay()
    {
        DuckComponent duck = scene.Ducks[1];
        duck.InTrack = true;
        duck.transform.position = new Vector3(1f, 1f, 0f);
        duck.Target = new Vector3(3f, 1f, 0f);
        duck.FreezeTime = 99f;
        duck.gameObject.GetComponent<SpriteRenderer>().enabled = false;
        scene.GameState.GameState = 0;
        scene.Score.Score = 4;
        scene.Score.CumScore = 10;
        Click();
        // The reset takes one more frame. State 3 gives way to 1, with score, cumulative score and
        // duck back at their start, and smoke where the hidden duck stood.
        Assert.Equal(3, scene.GameState.GameState);
        Frames(1);
        Assert.Equal(1, scene.GameState.GameState);
        Assert.Equal(0, scene.Score.Score);
        Assert.Equal(0, scene.Score.CumScore);
        Assert.False(duck.InTrack);
        Assert.Equal(duck.IdleSpot.position, duck.Target);
        Assert.True(duck.gameObject.GetComponent<SpriteRenderer>().enabled);
        Assert.Equal(new Vector3(1f, 1f, 0f), Assert.Single(Particles("Smoke")).transform.position);
    }

    [Theory]
    [InlineData(0, true, false, true)]
    [InlineData(1, false, false, false)]
    [InlineData(2, false, true, true)]
    public void EachStateShowsItsScreensOnTheCanvas(int state, bool gameOver, bool menu, bool clickToPlay)
    {
        scene.GameState.GameState = state;
        Frames(1);
        // The UIs run in the order Game over, Menu, Click to play; Click to play is on the canvas
        // in both the game-over and the menu state.
        Assert.Equal(new[] { gameOver, menu, clickToPlay }, scene.UIs.Select(scene.OnCanvas));
    }

    [Fact]
    public void EscapePausesAndIgnoresClicksUntilEscapeAgain()
    {
        Escape();
        Assert.Equal(0f, Time.timeScale);
        Assert.True(scene.OnCanvas(scene.PauseMenu));
        Click();
        // With timeScale at 0, the click leaves the menu state as it was.
        Assert.Equal(2, scene.GameState.GameState);
        Escape();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(scene.OnCanvas(scene.PauseMenu));
        Click();
        Assert.Equal(1, scene.GameState.GameState);
    }

    [Fact]
    public void PauseMenuResumeUnpausesAndQuitQuits()
    {
        Escape();
        scene.PauseMenu.Resume();
        Frames(1);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(scene.OnCanvas(scene.PauseMenu));
        // Escape now pauses again, as after an Escape that resumed.
        Escape();
        Assert.Equal(0f, Time.timeScale);

        bool quit = false;
        System.Action onQuit = () => quit = true;
        Application.quitting += onQuit;
        string log = Output(scene.PauseMenu.Quit);
        // The event is static and outlives the scene, so the handler is removed before it can fire
        // in later tests.
        Application.quitting -= onQuit;
        Assert.Contains("Quiting..", log);
        Assert.True(quit);
    }
}
