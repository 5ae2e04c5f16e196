using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Energy, the new-unit and level-up dialogs, and the services' stand-ins (issue 9).
public class EnergyServiceTests
{
    // A profile whose tutorial is done, with this much energy saved `away` seconds ago.
    static Action Saved(float energy, double away)
    {
        return () =>
        {
            Session.TutorialDone();
            PreferenceManager.setEnergy(energy);
            PlayerPrefs.SetString("sysString", DateTime.Now.AddSeconds(-away).ToBinary().ToString());
        };
    }

    // The last time left to full energy (ms) handed to the push reminder.
    static int PushTime(string output)
    {
        return int.Parse(Regex.Matches(output, @"appExit\((-?\d+),").Cast<Match>().Last().Groups[1].Value);
    }

    [Fact]
    public void TutorialSpendsEnergy_QuitSavesIt_RestartAddsTheTimeAway()
    {
        string prefs;
        using (var s = new Session())
        {
            s.Run("wait 2");
            Engine.Quit();
            Assert.InRange(PlayerPrefs.GetFloat(PreferenceManager.K_ENERGY), 85f, 85.2f);
            Assert.InRange(PushTime(s.Output), 445000, 450000);
            prefs = s.PrefsFile;
        }
        using (var s = new Session(() =>
        {
            Session.TutorialDone();
            PlayerPrefs.SetString("sysString", DateTime.Now.AddSeconds(-300).ToBinary().ToString());
        }, prefs))
        {
            s.Run("wait 1", "tap Skip", "wait 1");
            Assert.Equal("txtEnergy: active \"95\"", s.Show("txtEnergy"));
        }
    }

    // 3000 s from empty to full, never above 100.
    [Theory]
    [InlineData(0f, 1500, "50")]
    [InlineData(40f, 4000, "100")]
    public void TimeAway_RefillsAHundredIn3000Seconds(float energy, double away, string shown)
    {
        using (var s = new Session(Saved(energy, away)))
        {
            s.Run("wait 1", "tap Skip", "wait 1");
            Assert.Equal("txtEnergy: active \"" + shown + "\"", s.Show("txtEnergy"));
        }
    }

    // Each scene's handler takes the energy over from the last: the time away counts once.
    [Fact]
    public void SceneChange_CountsTheTimeAwayOnce()
    {
        using (var s = new Session(Saved(40f, 600)))
        {
            s.Run("wait 1", "tap Skip", "wait 1", "tap Play", "wait 2");
            Assert.StartsWith("Level", Application.loadedLevelName);
            Assert.InRange(PlayerPrefs.GetFloat(PreferenceManager.K_ENERGY), 60f, 60.5f);
        }
    }

    [Fact]
    public void PauseSavesEnergyAndHandsTheTimeLeft_ResumeStopsTheReminderAndReopensTheApp()
    {
        using (var s = new Session(Saved(40f, 0)))
        {
            s.Run("wait 1");
            PlayerPrefs.DeleteAll();
            Engine.Pause(true);
            Assert.InRange(PlayerPrefs.GetFloat(PreferenceManager.K_ENERGY), 40f, 40.1f);
            Assert.InRange(PushTime(s.Output), 1795000, 1800000);
            int mark = s.Output.Length;
            Engine.Pause(false);
            string resumed = s.Output.Substring(mark);
            Assert.Contains("fuelPushManager.MainActivity.StopService()", resumed);
            Assert.Contains("[Upsight] requestAppOpen", resumed);
        }
    }

    // The splash signs in to Play Games after 3 s; the stand-in refuses.
    [Fact]
    public void PlayGamesSignIn_IsRefused()
    {
        using (var s = new Session(Session.TutorialDone))
        {
            Assert.DoesNotContain("[Social] Authenticate", s.Run("wait 2"));
            string signIn = s.Run("wait 2");
            Assert.Contains("[Social] Authenticate", signIn);
            Assert.Contains("Failed to sign in with Google Play Games.", signIn);
        }
    }
}
