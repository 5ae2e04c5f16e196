using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The level's enemy spawner (EnemySpawnManager) and the fight of each enemy class, through the host.
public class EnemyTests
{
    // Level 3 with the tutorial done and every unit type seen before, loaded as the loading screen does;
    // once the player has walked in, the spawner is stopped (StopSpawn) so that the test spawns alone,
    // and game time runs 5x.
    static Session Level3(out EnemySpawnManager spawner)
    {
        var s = new Session(() =>
        {
            Session.TutorialDone();
            PreferenceManager.setLevelNumber(3);
            PreferenceManager.setSelectedLevelNumber(3);
            PreferenceManager.IsEnemey1 = PreferenceManager.IsEnemey3 = PreferenceManager.IsEnemey4 = PreferenceManager.IsEnemey5 = PreferenceManager.IsEnemey6 = true;
        });
        s.Run("wait 0.5");
        Application.LoadLevel("Level3");
        s.Run("wait 2.5");
        spawner = Object.FindObjectOfType<EnemySpawnManager>();
        spawner.StopSpawn();
        Time.timeScale = 5f;
        return s;
    }

    // Level 3 from the menu: the spawner sends its units 3 to 5.5 s apart, never more than four standing at
    // once; recycleAllEnemies returns them all to their pools.
    [Fact]
    public void Spawner_SendsUnitsThreeToFiveAndAHalfSecondsApart_FourAtMost_RecycleAllReturnsThem()
    {
        using (var s = new Session(() => { Session.TutorialDone(); PreferenceManager.setLevelNumber(3); PreferenceManager.IsEnemey1 = true; }))
        {
            s.Run("wait 1", "tap Skip", "tap Play", "wait 5");
            EnemySpawnManager spawner = Object.FindObjectOfType<EnemySpawnManager>();
            var times = new List<float>();
            for (int i = 0; i < 900; i++)
            {
                s.Run("wait 0.033");
                while (times.Count < spawner.getEnemyList().Count) times.Add(Time.time);
            }
            Assert.Equal(4, spawner.getEnemyList().Count);   // no fifth comes while four stand
            Assert.All(times.Zip(times.Skip(1), (a, b) => b - a), g => Assert.InRange(g, 2.95f, 5.6f));
            Func<int> idle = () => ObjectPool.Count(spawner.enemyTerroristPrefab) + ObjectPool.Count(spawner.rocketSoldierPrefab);
            Assert.Equal(16, idle());
            spawner.recycleAllEnemies();
            Assert.Equal(20, idle());
        }
    }

    // Level 7 from its store: the spawner's jeeps are listed, so that recycleAllEnemies returns them too; a
    // jeep that died comes back from the pool with the health the spawner hands it, not the one it died with.
    [Fact]
    public void Spawner_RecycleAllReturnsTheJeeps()
    {
        using (var s = new Session(() => { Session.TutorialDone(); PreferenceManager.setStoreTutorialShowin(); PreferenceManager.setLevelNumber(7); }))
        {
            s.Run("wait 1", "tap Skip", "tap Play", "wait 6", "tap OnBack", "wait 12");
            EnemySpawnManager spawner = Object.FindObjectOfType<EnemySpawnManager>();
            EnemyJeepScript jeep = Object.FindObjectOfType<EnemyJeepScript>();
            jeep.setDamage(1000f);
            spawner.recycleAllEnemies();
            Assert.Null(Object.FindObjectOfType<EnemyJeepScript>());
            Assert.Same(jeep, Spawned(ObjectPool.Spawn(spawner.jeepSmgPrefab, Vector3.zero), e => e.onJeepSpawn(40f, null)));
            Assert.Equal(40f, jeep.health);
        }
    }

    // Each class in turn: spawned as EnemySpawnManager spawns it, set on, it moves or flies, fires at the player
    // (through its rockets, turret or cannon where it has one) until killed, dies its own death and recycles.
    [Fact]
    public void EachEnemyClass_SpawnsMovesFiresAtThePlayerDiesAndRecycles()
    {
        using (var s = Level3(out EnemySpawnManager sp))
        {
            HudScript hud = Object.FindObjectOfType<HudScript>();
            Func<float> life = () => hud.PowerBar.transform.localScale.x + hud.HealthBar.transform.localScale.x;
            Func<bool> rockets = () => Object.FindObjectsOfType<EnemyRocketScript>().Length > 0;
            Func<EnemyScript> listed = () => { s.Run("wait 0.033"); return sp.getEnemyList().Last(); };
            Vector3 at = sp.JeepSmgSpawnPointParent.transform.GetChild(0).position;
            var fights = new (string unit, Func<EnemyScript> spawn, Func<int> kills, Func<bool> weapon)[]
            {
                ("RocketJeep", () => Spawned(ObjectPool.Spawn(sp.enemyRocktJeepPrefab, at), e => e.onRocketJeepSpawn(40f, 15f, false, null)), () => Constants.kill_count_rocketjeep, rockets),
                ("Terrorist", () => { sp.tutorialSpawn(0f, 0, 0, false, false); return listed(); }, () => Constants.kill_count_soldier, null),
                ("Jeep", () => Spawned(ObjectPool.Spawn(sp.jeepSmgPrefab, at), e => e.onJeepSpawn(40f, sp.spawnPositionHandler.getVehicleSpawnPosition())), () => Constants.kill_count_jeep, null),
                ("RocketSoldier", () => { sp.tutorialSpawn(0f, 1, 1, false, false); return listed(); }, () => Constants.kill_count_rocket, rockets),
                ("Plane", () => Spawned(ObjectPool.Spawn(sp.enemyPlanePrefab, at), e => e.onPlaneSpawn(40f, 50f, false, null)), () => Constants.kill_count_plane, null),
                ("Tank", () => Spawned(ObjectPool.Spawn(sp.tankPrefab, at), e => e.onTankSpawn(40f, 15f, false, null)), () => Constants.kill_count_tank, rockets),
                ("Copter", () => Spawned(ObjectPool.Spawn(sp.helicopterPrefab, sp.SpawnPointParent.transform.GetChild(0).position), e => e.onCopterSpawn(40f, 70f, false, null)),
                    () => Constants.kill_count_copter, () => Object.FindObjectsOfType<Bullet>().Any(b => b.name.StartsWith("CopterBullet"))),
                ("Boss", () => { sp.spawnBoss(); return listed(); }, () => Constants.total_kill, null),
            };
            var dead = new List<EnemyScript>();
            foreach (var fight in fights)
            {
                float before = life();
                int kills = fight.kills(), bonus = Constants.killBonus;
                EnemyScript enemy = fight.spawn();
                Vector3 from = enemy.transform.position;
                bool weapon = fight.weapon == null;
                enemy.startFiring();
                s.Run("wait 0.4");
                Assert.True(enemy is EnemyBossScript || Vector3.Distance(from, enemy.transform.position) > 0.5f, fight.unit + " moves");   // the boss stands
                for (int i = 0; i < 24; i++)
                {
                    s.Run("wait 0.033");
                    weapon |= fight.weapon != null && fight.weapon();
                }
                Assert.True(weapon, fight.unit + " fires its weapon");
                Assert.True(life() < before, fight.unit + " hurts the player");
                enemy.setDamage(1000f);
                Assert.Equal(kills + 1, fight.kills());
                Assert.True(Constants.killBonus > bonus, fight.unit + " bonus");
                Assert.True(enemy.deathSound.isPlaying || enemy.secondaryDeathSound.isPlaying, fight.unit + " death sound");
                Assert.True(enemy is EnemyTerroristScript || enemy is EnemyCommandoScript || enemy.GetComponentsInChildren<ParticleSystem>().Any(p => p.isPlaying), fight.unit + " blast");
                dead.Add(enemy);
            }
            s.Run("wait 0.7");
            Assert.All(dead, e => Assert.False(e.gameObject.activeSelf));
            Assert.Equal(3, sp.getEnemyList().Count);   // the test's own three: the stopped spawner sent none
        }
    }

    // A tank killed before the player came within its turret's range: its wreck, brought within range, never fires.
    [Fact]
    public void Tank_KilledOutOfItsTurretsRange_TheWreckNeverFires()
    {
        using (var s = Level3(out EnemySpawnManager sp))
        {
            EnemyTankScript tank = Spawned(ObjectPool.Spawn(sp.tankPrefab, sp.SpawnPointParent.transform.GetChild(0).position), e => e.onTankSpawn(40f, 15f, false, null));
            tank.startFiring();
            s.Run("wait 0.1");
            tank.setDamage(1000f);
            tank.transform.position = tank.enemyTarget.position;
            s.Run("wait 1.5");
            Assert.Empty(Object.FindObjectsOfType<EnemyRocketScript>());
        }
    }

    static T Spawned<T>(T enemy, Action<T> onSpawn)
    {
        onSpawn(enemy);
        return enemy;
    }
}
