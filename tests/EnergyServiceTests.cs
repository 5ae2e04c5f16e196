using System;
using System.Linq;
using System.Text.RegularExpressions;
using Host;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// Energy, the new-unit and level-up dialogs, and the services' stand-ins.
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

    // 3000 s from empty to full, never above 100; the engine's resume call after the handler's Awake adds no more.
    [Theory]
    [InlineData(0f, 1500, "50")]
    [InlineData(40f, 4000, "100")]
    public void TimeAway_RefillsAHundredIn3000Seconds(float energy, double away, string shown)
    {
        using (var s = new Session(Saved(energy, away)))
        {
            s.Run("wait 1");
            Engine.Pause(false);
            s.Run("tap Skip", "wait 1");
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

    // Level 3's plan brings the first rocket soldier of the profile: it stops the game under the new-unit
    // dialog, with the arrow on its side; Yes resumes and brings the HUD buttons back.
    [Fact]
    public void FirstRocketSoldier_OpensTheNewUnitDialog()
    {
        using (var s = new Session(() => { Session.TutorialDone(); PreferenceManager.setLevelNumber(3); }))
        {
            s.Run("wait 1", "tap Skip", "tap Play", "wait 8");
            Assert.Equal("Level3", Application.loadedLevelName);
            s.Fight(120, () => Scenes.FindAny("NewUnitDialogue").activeSelf);
            Assert.Equal("NewUnitName: active \"Hummer\"", s.Show("NewUnitName"));   // the dialog's name at level 3
            Assert.NotEqual(s.Show("LeftArrow").Contains(" active"), s.Show("RightArrow").Contains(" active"));
            Assert.Equal(0f, Time.timeScale);
            s.Run("key Space");
            Assert.Equal(0f, Time.timeScale);
            Assert.DoesNotContain("btn_rocket", s.Run("wait 1", "buttons"));
            Assert.True(PreferenceManager.IsEnemey1);

            s.Run("tap onYes", "wait 2.5");
            Assert.Equal(1f, Time.timeScale);
            Assert.Equal("NewUnitDialogue: inactive", s.Show("NewUnitDialogue"));
            Assert.Contains("btn_rocket", s.Run("buttons"));
        }
    }

    // Level 1's six kills bring 60 XP; past the 100 of XP level 0 the level rises, a coin is credited and the dialog shows.
    [Fact]
    public void CompletedLevelsXpReachingTheMaximum_RaisesTheXpLevelAndShowsTheLevelUpDialog()
    {
        using (var s = new Session(() => { Session.TutorialDone(); PreferenceManager.updatePlayerXP(50); }))
        {
            s.Run("wait 1", "tap Skip", "tap Play", "wait 8");
            s.Fight(80);
            s.Run("wait 14");
            Assert.Equal("completePanel: active", s.Show("completePanel"));
            Assert.Equal("LevelUpDialog: active", s.Show("LevelUpDialog"));
            Assert.Equal(new[] { 110, 1, 16 }, new[] { PreferenceManager.getPlayerXP(), PreferenceManager.getXpLevel(), PreferenceManager.getPlayerCoins() });
            Assert.DoesNotContain("[Social] ReportScore", s.Output);   // not signed in: no score goes out
            s.Run("tap OnYes", "wait 1");
            Assert.Equal("LevelUpDialog: inactive", s.Show("LevelUpDialog"));
        }
    }

    // The start opens the ad and analytics services; after 3 s the splash signs in to Play Games, which the stand-in refuses.
    [Fact]
    public void Start_OpensTheServices_PlayGamesSignInIsRefused()
    {
        using (var s = new Session(Session.TutorialDone))
        {
            string start = s.Run("wait 2");
            foreach (string call in new[] { "[MoPub] reportApplicationOpen", "[Tapjoy] Connect", "[Upsight] init", "[Upsight] requestAppOpen" })
                Assert.Contains(call, s.Output);
            Assert.DoesNotContain("[Social] Authenticate", start);
            string signIn = s.Run("wait 2");
            Assert.Contains("[Social] Authenticate", signIn);
            Assert.Contains("Failed to sign in with Google Play Games.", signIn);
        }
    }
}
