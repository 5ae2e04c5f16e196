using UnityEngine;
using Xunit;

public class TutorialTests
{
    // A new user plays Level1's tutorial: walk-in, welcome, fire, move, zoom, tutorial complete; the level
    // completes, and the next start goes to the menu.
    [Fact]
    public void FreshProfilePlaysTheTutorialThroughToTheSavedFlag()
    {
        string prefs;
        using (var s = new Session())
        {
            prefs = s.PrefsFile;
            // Held axes outlive a session (another test may leave the joystick held): let it go first.
            s.Run("axis Joystick Horizontal 0", "wait 15");
            Assert.Equal("WelcomeDialog: active", s.Show("WelcomeDialog"));
            Assert.Equal(0f, Time.timeScale);
            Assert.InRange(PreferenceManager.getEnergy(), 85f, 86f);
            Assert.Equal("Civilian0: none", s.Show("Civilian0"));
            Assert.DoesNotContain("btn_rocket", s.Run("buttons"));

            s.Run("tap OnWelcomeContinuePressed", "wait 3.1");
            Assert.Equal("FireDialog: active", s.Show("FireDialog"));
            s.Run("tap OnFireContinuePressed", "tap btn_rocket", "wait 3");
            Assert.Contains("KillCounter::::::1", s.Output);
            Assert.Equal("FireArrow: inactive", s.Show("FireArrow"));
            Assert.Equal("TrainZombie: inactive", s.Show("TrainZombie"));

            // The other two stand to the left: the user turns 40 degrees on the touchpad, then fires.
            s.Run("axis Touchpad Horizontal -4", "wait 0.33", "axis Touchpad Horizontal 0", "tap btn_rocket", "wait 1.5");
            Assert.Contains("KillCounter::::::3", s.Output);
            Assert.DoesNotContain("btn_rocket", s.Run("buttons"));
            s.Run("wait 2.5");
            Assert.Equal("MoveLeftDialog: active", s.Show("MoveLeftDialog"));

            s.Run("tap moveLeftShootDialogContinue");
            Assert.Equal("MoveArrows: active", s.Show("MoveArrows"));
            s.Run("axis Touchpad Horizontal 8", "wait 0.3", "axis Touchpad Horizontal 0", "wait 0.5");
            Assert.Equal("ZoomDialog: active", s.Show("ZoomDialog"));
            s.Run("tap OnZoomContinuePressed", "tap btn_zoom", "wait 2");
            Assert.Contains("btn_rocket", s.Run("buttons"));

            s.Run("tap btn_rocket", "wait 1");
            Assert.Contains("KillCounter::::::6", s.Output);
            Assert.False(PreferenceManager.getGameTutorialShowin());
            s.Run("wait 3");
            Assert.Equal("TutorialCompleteDialog: active", s.Show("TutorialCompleteDialog"));
            Assert.True(PreferenceManager.getGameTutorialShowin());

            s.Run("tap onTutorialContinuePressed", "wait 10");
            Assert.Equal("LevelCompleteFail: active", s.Show("LevelCompleteFail"));
            s.Run("key Escape", "wait 1");
            Assert.Equal("Menus", Application.loadedLevelName);
        }
        using (var s = new Session(null, prefs))
        {
            s.Run("wait 1");
            Assert.Equal("Menus", Application.loadedLevelName);
        }
    }

    // Once the tutorial is done, Level1 from the menu has no tutorial: its script turns itself off, the
    // train zombie hides and no tutorial zombie stands: the spawner brings the level's units.
    [Fact]
    public void Level1AfterTheTutorialHasNoTutorial()
    {
        using (var s = new Session(Session.TutorialDone))
        {
            s.Run("wait 9", "tap Play", "wait 2");
            Assert.Equal("Level1", Application.loadedLevelName);
            Assert.Equal("Tutorial: inactive", s.Show("Tutorial"));
            Assert.Equal("TrainZombie: inactive", s.Show("TrainZombie"));
            Assert.Equal("Zombie1: none", s.Show("Zombie1"));
        }
    }
}
