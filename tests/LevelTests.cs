using Host;
using UnityEngine;
using Xunit;

// A level played from the main menu: the walk-in, rockets on the enemies ahead, their attack, and the
// complete or fail panel with its reward, unlock and way back to the menu.
public class LevelTests
{
    static float Health() { return Scenes.FindAny("HealthBar").transform.localScale.x; }

    [Fact]
    public void KillingTheTargetCompletesTheLevel_CreditsItAndUnlocksTheNext()
    {
        using (var s = new Session(Session.TutorialDone))
        {
            s.Run("wait 1", "tap Skip");   // the intro ends at once
            Assert.Equal("MainMenu: active", s.Show("MainMenu"));
            Assert.Equal("txtCash: active \"1200\"", s.Show("txtCash"));
            s.Run("tap Play", "wait 0.1");
            Assert.Matches("txtLoading: active \"LOADING [0-9]+ %\"", s.Show("txtLoading"));
            Assert.StartsWith("WellComeText: inactive", s.Show("WellComeText"));
            s.Run("wait 4.4");
            Assert.Equal("Level1", Application.loadedLevelName);
            Assert.InRange(Scenes.FindAny("FirstPersonController").transform.position.z, -11f, -10f);   // walked in
            Assert.Equal("txtEnemyCount: active \"6\"", s.Show("txtEnemyCount"));

            s.Run("tap btn_rocket", "wait 1");
            Assert.Equal("No_of_rocket: active \"9\"", s.Show("No_of_rocket"));
            Assert.Equal(0f, Scenes.FindAny("Guns").transform.localEulerAngles.x, 3);   // straightened on arrival
            Assert.Equal("txtEnemyCount: active \"3\"", s.Show("txtEnemyCount"));
            s.Run("wait 1.5", "tap btn_rocket", "wait 1.5");
            Assert.Equal("txtEnemyCount: active \"0\"", s.Show("txtEnemyCount"));
            Assert.Contains("btn_rocket", s.Run("wait 3.5", "buttons"));
            Assert.DoesNotContain("btn_rocket", s.Run("wait 1.5", "buttons"));   // 5 s after the last kill the HUD goes

            s.Run("wait 7.5");
            Assert.Equal("completePanel: active", s.Show("completePanel"));
            Assert.Equal("txtTitle: active \"LEVEL 1 COMPLETE\"", s.Show("txtTitle"));
            Assert.True(Scenes.FindAny("FirstPersonController").transform.position.x > 50f);   // the train took him away
            Assert.Equal(2, PreferenceManager.getLevelNumber());
            int cash = PreferenceManager.getPlayerCash();
            Assert.InRange(cash, 1230, 1242);   // 6 kills x 10 x 0.5..0.7
            Assert.Equal(cash.ToString(), Object.FindObjectOfType<TopBarScript>().txtCash.text);

            s.Run("key Escape", "wait 0.1");
            Assert.Equal("Menus", Application.loadedLevelName);
            Assert.Equal("MainMenu: active", s.Show("MainMenu"));
            Assert.Equal("txtCash: active \"" + cash + "\"", s.Show("txtCash"));

            // The next level starts afresh: 3 of its 9 kills do not complete it, and its enemies attack.
            s.Run("tap Play", "wait 1", "tap btn_rocket", "wait 6.5");
            Assert.Equal("Level2", Application.loadedLevelName);
            Assert.Equal("txtEnemyCount: active \"6\"", s.Show("txtEnemyCount"));
            Assert.Contains("btn_rocket", s.Run("buttons"));
            Assert.True(Health() < 1f);
        }
    }

    [Fact]
    public void LettingTheEnemiesShootFailsTheLevel_WithoutRewardOrUnlock()
    {
        using (var s = new Session(Session.TutorialDone))
        {
            s.Run("wait 9");   // the helicopter lands, then the menu and the top bar show
            Assert.Equal("MainMenu: active", s.Show("MainMenu"));
            Assert.Equal("txtCoins: active \"15\"", s.Show("txtCoins"));
            Assert.Equal("txtEnergy: active \"100\"", s.Show("txtEnergy"));
            s.Run("tap Play", "wait 4.5", "tap btn_rocket", "wait 2");
            Assert.Equal(1f, Health());
            s.Run("wait 2");
            Assert.True(Health() < 1f);

            s.Run("wait 8.5");
            Assert.Equal("failPanel: active", s.Show("failPanel"));
            Assert.Equal("completePanel: inactive", s.Show("completePanel"));
            Assert.Equal("txtTitle: active \"LEVEL 1 FAILED\"", s.Show("txtTitle"));
            Assert.Equal(1200, PreferenceManager.getPlayerCash());
            Assert.Equal(1, PreferenceManager.getLevelNumber());

            s.Run("key Escape", "wait 0.1");
            Assert.Equal("MainMenu: active", s.Show("MainMenu"));
            s.Run("tap Play", "wait 1");
            Assert.Equal("Level1", Application.loadedLevelName);
        }
    }

    [Fact]
    public void WithNoRocketLeftTheFireButtonOpensTheAddRocketPanel()
    {
        using (var s = new Session(Session.TutorialDone))
        {
            s.Run("wait 1", "tap Skip", "tap Play", "wait 1");
            Object.FindObjectOfType<HudScript>().no_of_rockets = 0;
            s.Run("tap btn_rocket");
            Assert.Equal("AddRocketPanel: active", s.Show("AddRocketPanel"));
            Assert.Equal(0f, Time.timeScale);
            Assert.DoesNotContain("btn_rocket", s.Run("buttons"));
            s.Run("tap OnCancelAddRocket");
            Assert.Equal("AddRocketPanel: inactive", s.Show("AddRocketPanel"));
            Assert.Equal(1f, Time.timeScale);
            Assert.Contains("btn_rocket", s.Run("buttons"));
        }
    }
}
