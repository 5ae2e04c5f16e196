using Host;
using UnityEngine;
using Xunit;

// A level played from the main menu: the walk-in, rockets on the enemies ahead, their attack, and the
// complete or fail panel with its reward, unlock and way back to the menu.
public class LevelTests
{
    static float Health() { return Scenes.FindAny("HealthBar").transform.localScale.x; }

    static EnemyScript[] Units { get { return Object.FindObjectsOfType<EnemyScript>(); } }

    [Fact]
    public void TheSpawnersUnitsCome_KillingThemAllCompletesTheLevel_CreditsItAndUnlocksTheNext()
    {
        using (var s = new Session(Session.TutorialDone))
        {
            s.Run("wait 1", "tap Skip");   // the intro ends at once
            Assert.Equal("MainMenu: active", s.Show("MainMenu"));
            Assert.Equal("txtCash: active \"1200\"", s.Show("txtCash"));
            s.Run("tap Play", "wait 0.1");
            Assert.Matches("txtLoading: active \"LOADING [0-9]+ %\"", s.Show("txtLoading"));
            s.Run("wait 4.4");
            Assert.Equal("Level1", Application.loadedLevelName);
            Assert.InRange(Scenes.FindAny("FirstPersonController").transform.position.z, -12.5f, -10f);   // walked in
            Assert.Equal("txtEnemyCount: active \"6\"", s.Show("txtEnemyCount"));   // the level's plan
            Assert.Empty(Units);
            Assert.DoesNotContain("Spawning", s.Output);

            s.Run("wait 4");   // the spawner's first unit comes 3 s after the walk-in
            Assert.Contains("Spawning", s.Output);
            Assert.All(Units, u => Assert.IsType<EnemyTerroristScript>(u));
            Assert.NotEmpty(Units);
            Assert.Equal(0f, Scenes.FindAny("Guns").transform.localEulerAngles.x, 3);   // straightened on arrival
            int bought = s.Fight(80);
            Assert.Equal("txtEnemyCount: active \"0\"", s.Show("txtEnemyCount"));

            s.Run("wait 14");   // 5 s after the last kill the train comes and takes him away
            Assert.Equal("completePanel: active", s.Show("completePanel"));
            Assert.Equal("txtTitle: active \"LEVEL 1 COMPLETE\"", s.Show("txtTitle"));
            Assert.True(Scenes.FindAny("FirstPersonController").transform.position.x > 50f);
            Assert.Equal(2, PreferenceManager.getLevelNumber());
            int cash = PreferenceManager.getPlayerCash();
            Assert.InRange(cash + 50 * bought, 1230, 1242);   // 6 kills x 10 x 0.5..0.7
            Assert.Equal(cash.ToString(), Object.FindObjectOfType<TopBarScript>().txtCash.text);

            s.Run("key Escape", "wait 0.1");
            Assert.Equal("Menus", Application.loadedLevelName);
            Assert.Equal("txtCash: active \"" + cash + "\"", s.Show("txtCash"));

            // The next level starts afresh with its own plan.
            s.Run("tap Play", "wait 5");
            Assert.Equal("Level2", Application.loadedLevelName);
            Assert.Equal("txtEnemyCount: active \"9\"", s.Show("txtEnemyCount"));
        }
    }

    [Fact]
    public void LettingTheEnemiesShootFailsTheLevel_WithoutRewardOrUnlock()
    {
        using (var s = new Session(Session.TutorialDone))
        {
            s.Run("wait 9");   // the helicopter lands, then the menu and the top bar show
            Assert.Equal("txtEnergy: active \"100\"", s.Show("txtEnergy"));
            // The units stand ahead; a rocket fired aside misses them and sets them on.
            s.Run("tap Play", "wait 20", "axis Touchpad Horizontal -4", "wait 0.33", "axis Touchpad Horizontal 0", "tap btn_rocket", "wait 1.5");
            Assert.Equal(1f, Health());
            s.Run("wait 5");   // 2 s after the shot the units attack: they run in and fire
            Assert.True(Health() < 1f);

            s.Run("wait 60");
            Assert.Equal("failPanel: active", s.Show("failPanel"));
            Assert.Equal("completePanel: inactive", s.Show("completePanel"));
            Assert.Equal("txtTitle: active \"LEVEL 1 FAILED\"", s.Show("txtTitle"));
            Assert.Equal(1200, PreferenceManager.getPlayerCash());
            Assert.Equal(1, PreferenceManager.getLevelNumber());

            s.Run("key Escape", "wait 0.1");
            Assert.Equal("MainMenu: active", s.Show("MainMenu"));
        }
    }

    // A unit killed goes back to its pool; spawned again, it is set on anew by the next shot.
    [Fact]
    public void AUnitSpawnedAgainIsSetOnAgain()
    {
        using (var s = new Session(Session.TutorialDone))
        {
            const string aside = "axis Touchpad Horizontal -4", back = "axis Touchpad Horizontal 4", still = "axis Touchpad Horizontal 0";
            s.Run("wait 1", "tap Skip", "tap Play", "wait 7");
            EnemyScript unit = Units[0];
            s.Run(aside, "wait 0.33", still, "tap btn_rocket", "wait 2.5", back, "wait 0.33", still);
            Assert.True(unit.isFireStarted);
            s.Fight(30, () => unit.health <= 0);
            for (int i = 0; i < 40 && !(unit.gameObject.activeSelf && unit.health > 0); i++) s.Run("wait 0.5");
            Assert.False(unit.isFireStarted);
            s.Run(aside, "wait 0.33", still, "tap btn_rocket", "wait 2.5");
            Assert.True(unit.health > 0 && unit.isFireStarted);
        }
    }

    // Above level 3 the store opens before play; its Play walks the player in, then the spawner brings the
    // level's plan: the first rocket soldier of the profile under the new-unit dialog, named by the level,
    // and the jeeps. A store visit during play and the train ride at the end start no second spawner.
    [Theory]
    [InlineData(5, 4, "Rocket Soldier")]
    [InlineData(10, 5, "TANK")]
    public void TheStoreBeforePlayWalksThePlayerIn_ThenTheSpawnerBringsANewUnitAndJeeps(int level, int units, string unitName)
    {
        using (var s = new Session(() => { Session.TutorialDone(); PreferenceManager.setStoreTutorialShowin(); PreferenceManager.setLevelNumber(level); }))
        {
            s.Run("wait 1", "tap Skip", "tap Play", "wait 6");
            Assert.Equal("Level" + level, Application.loadedLevelName);
            Assert.Equal("Store: active", s.Show("Store"));
            Assert.DoesNotContain("Spawning", s.Output);
            Assert.DoesNotContain("startLevelCode", s.Run("buttons"));   // the game calls it once OnBack has spent the energy
            s.Run("tap OnBack", "wait 3");
            Assert.InRange(Scenes.FindAny("FirstPersonController").transform.position.z, -12.5f, -10f);
            Assert.Equal("txtEnemyCount: active \"" + units + "\"", s.Show("txtEnemyCount"));
            for (int i = 0; i < 30 && !Scenes.FindAny("NewUnitDialogue").activeSelf; i++) s.Run("wait 1");
            Assert.Equal("NewUnitName: active \"" + unitName + "\"", s.Show("NewUnitName"));
            s.Run("tap onYes", "wait 2");
            for (int i = 0; i < 30 && Object.FindObjectOfType<EnemyJeepScript>() == null; i++) s.Run("wait 1");
            Assert.NotNull(Object.FindObjectOfType<EnemyJeepScript>());

            s.Fight(60, () => s.Show("txtEnemyCount") != "txtEnemyCount: active \"" + units + "\"");
            string left = s.Show("txtEnemyCount");
            s.Run("tap showStore", "wait 1", "tap OnBack", "wait 3");
            Assert.Equal(left, s.Show("txtEnemyCount"));
            s.Fight(200);
            s.Run("wait 25");   // the train ride, the complete panel, and no walk back in to a new count
            Assert.Equal("completePanel: active", s.Show("completePanel"));
            Assert.Equal("txtEnemyCount: active \"0\"", s.Show("txtEnemyCount"));
        }
    }

    // A second tap while the launcher recoils fires nothing; the next rocket is ready once the launcher is.
    [Fact]
    public void ASecondTapWhileTheLauncherRecoilsFiresNothing()
    {
        using (var s = Session.InLevel())
        {
            s.Run("tap btn_rocket", "wait 0.3", "tap btn_rocket");
            Assert.Equal("No_of_rocket: active \"9\"", s.Show("No_of_rocket"));
            s.Run("wait 2.5", "tap btn_rocket");
            Assert.Equal("No_of_rocket: active \"8\"", s.Show("No_of_rocket"));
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
