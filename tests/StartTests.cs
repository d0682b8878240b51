/*
 * Checks the moves between the menu, scene 0, and the level, scene 1, made by button clicks and
 * keys, along with the quit request and the music toggle.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests
{
    [Fact]
    public void MenuStartsTheLevelWithThePlayerAtStartPoint()
    {
        Play.Start("click StartGame", "wait 1");
        Assert.Equal(1, Play.Scene);
        Assert.Equal(Play.At("StartPoint"), Play.At("Player"));
    }

    [Fact]
    public void QuitStopsTheProgram()
    {
        // Once Quit has been clicked, the later StartGame click must leave the scene at 0.
        Play.Start("click Quit", "click StartGame", "wait 1");
        Assert.True(Engine.QuitRequested);
        Assert.Equal(0, Play.Scene);
        // QuitRequested is cleared again, so the flag is not left set after the test.
        Engine.QuitRequested = false;
    }

    [Fact]
    public void DeathShowsGameOverAndReturnToMenuLoadsTheMenu()
    {
        Play.Level();
        Assert.False(Play.Find("GameOver").activeSelf);
        // Three damage at once takes all of the player's health and must show GameOver.
        Play.Get<HealthController>("Player").TakeDmg(Vector3.zero, 3);
        Assert.True(Play.Find("GameOver").activeSelf);
        Play.Run("click ReturnToMenu", "wait 1");
        Assert.Equal(0, Play.Scene);
        Assert.NotNull(Play.Find("Menu"));
    }

    [Fact]
    public void RReloadsTheLevelWithThePlayerBackAtStartPoint()
    {
        Play.Level();
        // Moving the player away first shows that R puts it back at StartPoint, rather than just
        // leaving it there.
        Play.Place("Player", new Vector3(5, 0, 5));
        Play.Run("key R", "wait 1");
        Assert.Equal(1, Play.Scene);
        Assert.Equal(Play.At("StartPoint"), Play.At("Player"));
    }

    [Fact]
    public void VictoryLoadsTheMenuOrTheLevelAgain()
    {
        Play.Level();
        Play.Run("click MainMenu", "wait 1");
        Assert.Equal(0, Play.Scene);
        Play.Level();
        Play.Place("Player", new Vector3(5, 0, 5));
        Play.Run("click Restart", "wait 1");
        Assert.Equal(1, Play.Scene);
        Assert.Equal(Play.At("StartPoint"), Play.At("Player"));
    }

    [Fact]
    public void MusicButtonPausesAndResumes()
    {
        // With no commands the menu stays loaded, so its MusicButton can be read.
        Play.Start();
        Image image = Play.Get<Image>("MusicButton");
        Play.Run("click UpdateMusic");
        Assert.True(AudioListener.pause);
        Assert.Equal(Color.gray, image.color);
        Play.Run("click UpdateMusic");
        Assert.False(AudioListener.pause);
        Assert.Equal(Color.white, image.color);
    }
}
