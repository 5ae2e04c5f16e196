using System.Linq;
using UnityEngine;
using Xunit;

// The HUD's actions in a level, played from the menu with the tutorial done.
public class HudTests
{
    static Session InLevel(System.Action profile = null)
    {
        var s = new Session(() => { Session.TutorialDone(); if (profile != null) profile(); });
        s.Run("wait 10", "tap Play", "wait 10");
        Assert.Equal("Level1", Application.loadedLevelName);
        return s;
    }

    static HudScript Hud { get { return Object.FindObjectOfType<HudScript>(); } }
    static PlayerScript Player { get { return Object.FindObjectOfType<PlayerScript>(); } }

    [Fact]
    public void Pause_ShowsThePanelAndStopsTime_NoResumes_YesGoesToTheMenu()
    {
        using (var s = InLevel())
        {
            s.Run("tap onBackPause");
            Assert.Contains("active", s.Show("PausePanel"));
            Assert.Equal(0f, Time.timeScale);
            s.Run("tap onPauseNo");
            Assert.Equal("PausePanel: inactive", s.Show("PausePanel"));
            Assert.Equal(1f, Time.timeScale);
            s.Run("key Escape", "wait 1");
            Assert.Equal("PausePanel: active", s.Show("PausePanel"));
            Assert.Equal(0f, Time.timeScale);
            s.Run("tap onPauseYes", "wait 1");
            Assert.Equal("Menus", Application.loadedLevelName);
        }
    }
}
