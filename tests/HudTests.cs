/*
 * Drives each HUD control through the session's tap, key and axis commands, then checks the
 * player, the enemies, the saved preferences and the shown objects. Each test opens its own
 * Session in a using block, and some pass InLevel a setup action that sets one preference for that
 * run. Hits come straight from setDamage, so the health and barricade numbers are exact and no
 * enemy fire mixes in.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The HUD's actions in Level1 with the tutorial done, entered from the menu; an enemy's hit on the
// player is PlayerScript.setDamage, as the enemies' shots call it.
public class HudTests
{
    /// <summary>
    /// Each read searches the scene again, so a test sees the objects as they are after its waits.
    /// </summary>
    static HudScript Hud { get { return Object.FindObjectOfType<HudScript>(); } }
    static PlayerScript Player { get { return Object.FindObjectOfType<PlayerScript>(); } }
    /// <summary>
    /// The array is a snapshot of objects tagged enemy at the moment of the read; later spawns are
    /// not in it.
    /// </summary>
    static EnemyScript[] Enemies { get { return GameObject.FindGameObjectsWithTag("enemy").Select(e => e.GetComponent<EnemyScript>()).ToArray(); } }

    [Fact]
    public void Pause_ShowsThePanelAndStopsTime_NoResumes_YesGoesToTheMenu()
    {
        using (var s = Session.InLevel())
        {
            s.Run("tap onBackPause");
            Assert.Equal("PausePanel: active", s.Show("PausePanel"));
            Assert.Equal(0f, Time.timeScale);
            s.Run("tap onPauseNo");
            Assert.Equal("PausePanel: inactive", s.Show("PausePanel"));
            Assert.Equal(1f, Time.timeScale);
            // Escape reaches the same pause as the button, and a second of waiting does not close
            // the panel.
            s.Run("key Escape", "wait 1");
            Assert.Equal("PausePanel: active", s.Show("PausePanel"));
            Assert.Equal(0f, Time.timeScale);
            s.Run("tap onPauseYes", "wait 1");
            Assert.Equal("Menus", Application.loadedLevelName);
        }
    }

    [Fact]
    public void Medkit_HealsOnlyWhenHurtAndOneIsLeft()
    {
        using (var s = Session.InLevel(() => PreferenceManager.SetMedKitsCount(1)))
        {
            // At full health the tap uses nothing: the count stays at 1.
            s.Run("tap health-title");
            Assert.Equal("medKitCount: active \"1\"", s.Show("medKitCount"));
            Player.setDamage(40, false);
            s.Run("tap health-title");
            Assert.Equal("medKitCount: active \"0\"", s.Show("medKitCount"));
            Assert.Equal(100f, Player.getHealth());
            Assert.Equal(1f, Hud.HealthBar.transform.localScale.x);
            // With no kit left the tap heals nothing, so health stays at 100 - 40 = 60.
            Player.setDamage(40, false);
            s.Run("tap health-title");
            Assert.Equal(60f, Player.getHealth());
        }
    }

    // Three hits in a row show the three hit effects, the last one too; each hides after half a second.
    [Fact]
    public void Hits_ShowEveryHitEffectInTurn()
    {
        using (var s = Session.InLevel())
        {
            // One hit of 1 per effect, so each effect gets its turn and health barely moves.
            for (int i = 0; i < Player.hitEffects.Length; i++) Player.setDamage(1, false);
            Assert.All(Player.hitEffects, e => Assert.True(e.activeSelf));
            // 0.6 s passes the half second each effect stays up.
            s.Run("wait 0.6");
            Assert.All(Player.hitEffects, e => Assert.False(e.activeSelf));
        }
    }

    // Hits after health is gone start no second fall: the game is over once.
    [Fact]
    public void HitsAfterDeath_EndTheGameOnce()
    {
        using (var s = Session.InLevel())
        {
            int overs = 0;
            // OnGameOver is static and outlives the session, so the counter is removed again
            // before the asserts.
            System.Action count = () => overs++;
            PlayerScript.OnGameOver += count;
            // 100 takes the full 100 health in one hit; the later hit of 10 lands on a dead
            // player.
            Player.setDamage(100, false);
            s.Run("wait 1");
            Player.setDamage(10, false);
            s.Run("wait 5");
            PlayerScript.OnGameOver -= count;
            Assert.Equal(1, overs);
            Assert.Equal("failPanel: active", s.Show("failPanel"));
        }
    }

    [Fact]
    public void Grenade_HurtsEveryEnemyUnderAFadingFlash()
    {
        using (var s = Session.InLevel())
        {
            // The enemies are taken before the tap, so the health read afterwards belongs to the
            // same objects.
            EnemyScript[] enemies = Enemies;
            Assert.NotEmpty(enemies);
            float[] before = enemies.Select(e => e.health).ToArray();
            s.Run("tap OnAirStrikePressed");
            Assert.Equal("airstrikeCount: active \"1\"", s.Show("airstrikeCount"));
            // The damage lands on the tap itself, with no wait: each enemy is down exactly
            // GERNADE_DAMAGE.
            Assert.Equal(before.Select(h => h - Constants.GERNADE_DAMAGE), enemies.Select(e => e.health));
            Assert.Equal("GernadeFlash: active", s.Show("GernadeFlash"));
            s.Run("wait 1.2");
            Assert.Equal("GernadeFlash: inactive", s.Show("GernadeFlash"));
        }
    }

    [Fact]
    public void Shield_KeepsOffDamageForTheBoosterLevelPlusOneSeconds_ThenCanBeUsedAgain()
    {
        using (var s = Session.InLevel())
        {
            // 1.9 s in, the shield still blocks and its scale is near full.
            s.Run("tap OnInvulPressed", "wait 1.9");
            Player.setDamage(20, false);
            Assert.Equal(100f, Player.getHealth());
            Assert.InRange(Player.shield.transform.localScale.x, 0.9f, 1f);
            // At 4.1 s in all, the shield has shrunk to nothing and the next hit of 20 lands: 100
            // to 80.
            s.Run("wait 2.2");
            Assert.Equal(0f, Player.shield.transform.localScale.x, 3);
            Player.setDamage(20, false);
            Assert.Equal(80f, Player.getHealth());
            // A second shield right after the first blocks at once, leaving health at 80.
            s.Run("tap OnInvulPressed");
            Player.setDamage(20, false);
            Assert.Equal(80f, Player.getHealth());
        }
    }

    // XP booster level 6 makes the shield cost 66 of the 100 power: a second one is refused until a coin refills it.
    [Fact]
    public void PowerSteps_ShieldAtBoosterLevelSixCosts66_PowerRefillCostsACoin()
    {
        using (var s = Session.InLevel(() => PreferenceManager.setInvisiabilityLevel(6)))
        {
            // With power full this refill leaves the coins at 15; the later one, after the shield
            // has spent power, drops them to 14.
            s.Run("tap OnPowerUpBtnPressed");
            Assert.Equal(15, PreferenceManager.getPlayerCoins());
            // The first shield takes 66 and lasts past the 7.5 s wait; the second tap, with 34
            // left, is refused, so the next hit lands.
            s.Run("tap OnInvulPressed", "wait 7.5", "tap OnInvulPressed");
            Player.setDamage(20, false);
            Assert.Equal(80f, Player.getHealth());
            // The paid refill makes the shield affordable again, and the hit after it is blocked.
            s.Run("tap OnPowerUpBtnPressed", "tap OnInvulPressed");
            Assert.Equal(14, PreferenceManager.getPlayerCoins());
            Player.setDamage(20, false);
            Assert.Equal(80f, Player.getHealth());
        }
    }

    [Fact]
    public void Mines_RingThePlayer_AnEnemyOnOneIsHurtAndTheMineRecycles()
    {
        using (var s = Session.InLevel())
        {
            // The mines lie on a ring of radius 10 around the player, checked to two decimals.
            s.Run("tap OnMinesPressed");
            MineItemScript[] mines = Object.FindObjectsOfType<MineItemScript>();
            Vector3 at = Player.transform.position;
            Assert.Equal(15, mines.Length);
            Assert.All(mines, m => Assert.Equal(10f, Vector3.Distance(m.transform.position, at), 2));
            EnemyScript enemy = Enemies[0];
            float health = enemy.health;
            // Moving an enemy onto a mine sets it off within 0.1 s for 13 damage.
            enemy.transform.position = mines[0].transform.position;
            s.Run("wait 0.1");
            Assert.Equal(health - 13f, enemy.health);
            // The spent mine leaves the scene, and the next tap brings the set back to 15.
            s.Run("wait 1.5");
            Assert.Equal(14, Object.FindObjectsOfType<MineItemScript>().Length);
            s.Run("tap OnMinesPressed");
            Assert.Equal(15, Object.FindObjectsOfType<MineItemScript>().Length);
        }
    }

    // Airstrike level 12 makes the airstrike cost 99; mines and the laser missile cost the mines' 33, so a shield is left.
    [Fact]
    public void MinesAndLaserMissile_CostTheMinesPower()
    {
        using (var s = Session.InLevel(() => PreferenceManager.setAirStrikeLevel(12)))
        {
            // Missiles may already stand in the scene, so the count is taken as a difference.
            int before = Object.FindObjectsOfType<LaserMissile>().Length;
            // Mines 33 plus missile 33 leave 34 of the 100 power, enough for the shield that then
            // blocks the hit.
            s.Run("tap OnMinesPressed", "tap OnLaserMissilePressed", "tap OnInvulPressed");
            Assert.Equal(before + 1, Object.FindObjectsOfType<LaserMissile>().Length);
            Player.setDamage(20, false);
            Assert.Equal(100f, Player.getHealth());
        }
    }

    // Each missile costs 33 of the 100 power: the fourth is refused. One that has blown and gone back to the
    // pool flies again, at its own speed, when a refill fires it.
    [Fact]
    public void LaserMissile_FiresWhilePowerIsLeft()
    {
        using (var s = Session.InLevel())
        {
            int before = Object.FindObjectsOfType<LaserMissile>().Length;
            s.Run("tap OnLaserMissilePressed", "tap OnLaserMissilePressed", "tap OnLaserMissilePressed", "tap OnLaserMissilePressed");
            Assert.Equal(before + 3, Object.FindObjectsOfType<LaserMissile>().Length);
            // The 4 s let the three missiles blow and return to the pool; the refill gives back
            // the power.
            s.Run("wait 4", "tap OnPowerUpBtnPressed");
            LaserMissile[] flying = Object.FindObjectsOfType<LaserMissile>();
            s.Run("tap OnLaserMissilePressed", "wait 0.5");
            // FindObjectsOfType finds active objects only, so the missile sent from the pool is
            // the one not in flying.
            LaserMissile again = Object.FindObjectsOfType<LaserMissile>().Except(flying).Single();
            Assert.InRange(again.transform.position.z - Player.transform.position.z, 3f, 20f);   // 30 a second, one steering loop
        }
    }

    // After the walk-in the agent is off: the player steps aside up to the movement limit and stays there.
    [Fact]
    public void MoveLeft_StepsAsideUpToTheLimitAndStays()
    {
        using (var s = Session.InLevel())
        {
            float x = Player.transform.position.x;
            // One second at full left reaches the limit; the two seconds after release show no
            // drift back.
            s.Run("axis Joystick Horizontal -1", "wait 1", "axis Joystick Horizontal 0", "wait 2");
            Assert.InRange(Player.transform.position.x, x - 2f, x - 1.8f);
        }
    }

    // The barricade holds 20: hits of 5 leave 75% and 50% of it, which throw its first and second pieces.
    [Fact]
    public void Crouch_LowersThePlayerAndTheBarricadeTakesTheHits()
    {
        using (var s = Session.InLevel())
        {
            s.Run("tap onCrouch", "wait 0.6");
            Assert.Equal(0.5f, Player.transform.localPosition.y, 2);
            Player.setDamage(5, false);
            Player.setDamage(5, false);
            Assert.Equal(100f, Player.getHealth());
            s.Run("wait 1.1");
            Assert.Equal("BarricadePiece2: inactive", s.Show("BarricadePiece2"));
            Assert.Equal("BarricadePiece3: active", s.Show("BarricadePiece3"));
            s.Run("tap onCrouch", "wait 0.6");
            Assert.Equal(1.5f, Player.transform.localPosition.y, 2);
            Player.setDamage(5, false);
            Assert.Equal(95f, Player.getHealth());
        }
    }

    [Fact]
    public void Move_StaysWithinTheLimitAndBobs()
    {
        using (var s = Session.InLevel())
        {
            // The guns' local height is kept to show the bob while walking.
            float x = Player.transform.position.x, gunY = Player.guns.transform.localPosition.y;
            s.Run("axis Joystick Horizontal 1", "wait 0.2");
            Assert.NotEqual(gunY, Player.guns.transform.localPosition.y);
            s.Run("wait 1");
            // The offsets are taken from the start, so the limit is about 2 each way from where
            // the player stood.
            Assert.InRange(Player.transform.position.x - x, 1.8f, 2f);
            s.Run("axis Joystick Horizontal -1", "wait 1.2");
            Assert.InRange(Player.transform.position.x - x, -2f, -1.8f);
        }
    }

    [Fact]
    public void Zoom_NarrowsTheViewTo22AndBackTo60()
    {
        using (var s = Session.InLevel())
        {
            // Half a second lets the zoom finish; the field of view must land on 22 exactly, not
            // near it.
            s.Run("tap btn_zoom", "wait 0.5");
            Assert.Equal(22f, Camera.main.fieldOfView);
            s.Run("tap btn_zoom", "wait 0.5");
            Assert.Equal(60f, Camera.main.fieldOfView);
        }
    }

    [Fact]
    public void AddRocketPanel_PausesAndBuysARocketFor50Cash_CancelResumes()
    {
        using (var s = Session.InLevel())
        {
            s.Run("tap OnAddRocket");
            Assert.Equal("AddRocketPanel: active", s.Show("AddRocketPanel"));
            Assert.Equal(0f, Time.timeScale);
            s.Run("tap toBuyRocket");
            // From the 10 rockets and 1200 cash a level starts with, one rocket at 50 leaves 11
            // and 1150.
            Assert.Equal("11", Hud.No_of_rocket.text);
            Assert.Equal(1150, PreferenceManager.getPlayerCash());
            s.Run("tap OnCancelAddRocket");
            Assert.Equal("AddRocketPanel: inactive", s.Show("AddRocketPanel"));
            Assert.Equal(1f, Time.timeScale);
            Player.setDamage(40, false);
            // The health buy works with the panel closed: 60 back to 100 for another 50, 1150 to
            // 1100.
            s.Run("tap toBuyEnergy");
            Assert.Equal(100f, Player.getHealth());
            Assert.Equal(1100, PreferenceManager.getPlayerCash());
        }
    }

    [Fact]
    public void Buying_ShortOfCash_AsksForACashPackAndChangesNothing()
    {
        using (var s = Session.InLevel(() => PreferenceManager.setPlayerCash(40)))
        {
            Player.setDamage(40, false);
            // With 40 cash, short of the 50 either item costs, each buy asks for a cash pack
            // instead.
            string printed = s.Run("tap toBuyEnergy", "tap OnAddRocket", "tap toBuyRocket");
            // Splitting on the call's text gives one more piece than it has matches: 3 pieces, so
            // 2 requests, one for each buy.
            Assert.Equal(2, printed.Split("[GoogleIAB] purchaseProduct").Length - 1);
            Assert.Equal(60f, Player.getHealth());
            Assert.Equal("10", Hud.No_of_rocket.text);
            Assert.Equal(40, PreferenceManager.getPlayerCash());
        }
    }
}
