/*
 * Starts the game through a Session and checks where launch lands: a fresh profile goes into
 * Level1 with the tutorial on and the launch analytics printed, while a finished tutorial leads to
 * the menu, where Escape quits.
 */
using UnityEngine;
using Xunit;

public class LaunchTests
{
    [Fact]
    public void FreshProfileGoesStraightIntoTheFirstLevel()
    {
        using (var s = new Session())
        {
            s.Run("key Escape", "wait 2");
            Assert.False(Engine.QuitRequested);
            Assert.Equal("Level1", Application.loadedLevelName);
            Assert.Equal("Tutorial: active", s.Show("Tutorial"));
            Assert.Contains("[GameAnalytics] NewDesignEvent SplashStart", s.Output);
            Assert.Contains("game_launch", s.Output);
        }
    }

    [Fact]
    public void BackKeyOnTheMenuQuits()
    {
        using (var s = new Session(Session.TutorialDone))
        {
            // Escape at one second leaves the game running; after nine more seconds it quits.
            s.Run("wait 1", "key Escape");
            Assert.Equal("Menus", Application.loadedLevelName);
            Assert.False(Engine.QuitRequested);
            s.Run("wait 9", "key Escape");
            Assert.True(Engine.QuitRequested);
        }
    }
}
