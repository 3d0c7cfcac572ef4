/*
 * Drives the title, menu and game-over scenes through clicks and named button presses, checking
 * which scene each one loads, what the title draws and that quitting is recorded.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests
{
    [Fact]
    public void TitleScreenShowsItsLabelsAndAClickOnPlayLoadsMovement()
    {
        var runner = new Runner();
        Assert.Contains("PLAY", Host.Labels);
        Assert.Contains(Host.Labels, label => label.Contains("THE RECKONING"));

        runner.Step("at 0.4 -4.4 fire");
        Assert.Equal("Movement", SceneManager.GetActiveScene().name);
        Assert.NotNull(Play.Player);
    }

    [Fact]
    public void MenuButtonsLoadTheLevelAndTheTitleLogAndQuit()
    {
        var runner = Play.Scene("Title Screen");
        runner.Step("press Play");
        Assert.Equal("Scene1", SceneManager.GetActiveScene().name);
        Assert.NotNull(Play.Player);

        runner = Play.Scene("Game Over");
        // The game-over main-menu press writes a line with Hi to the console.
        Assert.Contains("Hi", Play.Printed(() => runner.Step("press OnMainMenuPressed")));
        runner.Step("at 0 -2 fire");
        Assert.Equal("Title Screen", SceneManager.GetActiveScene().name);

        runner.Step("press Quit");
        Assert.True(Host.QuitCalled);
    }
}
