using System;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The scene components: those the scenes hold, through the start; the rules of those that only the game's
// code sets going, on small objects of their own, frames of 1/30 s.
public class ComponentTests
{
    public ComponentTests()
    {
        PlayerPrefs.Path = null;
        Engine.Reset();
    }

    static void Run(float seconds)
    {
        for (int i = 0; i < Mathf.RoundToInt(seconds * 30f); i++) Engine.Step(1f / 30f);
    }

    static T Make<T>(Vector3 at = default(Vector3), string name = "Obj") where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.position = at;
        return go.AddComponent<T>();
    }

    static T Prefab<T>(Action<T> setup) where T : Component
    {
        T prefab = Engine.Prefab(new GameObject(typeof(T).Name)).AddComponent<T>();
        setup(prefab);
        return prefab;
    }

    static ParticleEmitter Emitter(Component owner)
    {
        ParticleEmitter emitter = Make<ParticleEmitter>();
        emitter.gameObject.AddComponent<BoxCollider>();
        emitter.transform.parent = owner.transform;
        owner.gameObject.AddComponent<MeshRenderer>();
        return emitter;
    }

    [Fact]
    public void BobAndAI_BobAtTheirRateAndWalkToTheTarget()
    {
        BobbingScript bob = Make<BobbingScript>();
        bob.height = 1f;
        bob.speed = 2f;
        bob.bob(true);
        AI ai = Make<AI>();
        ai.self = ai.gameObject.AddComponent<NavMeshAgent>();
        ai.target = new GameObject("Target").transform;
        ai.target.position = new Vector3(0, 0, 10);
        Run(0.5f);
        Assert.InRange(bob.transform.position.y, 0.4f, 0.6f);
        Assert.InRange(ai.transform.position.z, 1.5f, 2f);
        bob.bob(false);
        float y = bob.transform.position.y;
        Run(0.2f);
        Assert.Equal(y, bob.transform.position.y);
    }

    [Fact]
    public void Effects_ShrinkFlyAndGoBackToThePool()
    {
        Explosion explosionPrefab = Prefab<Explosion>(e => { e.duration = 0.5f; e.animationCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1)); });
        Explosion explosion = explosionPrefab.Spawn(Vector3.zero, Quaternion.identity);
        FireEffectParticleScript fire = Prefab<FireEffectParticleScript>(f => { f.movementSpeed = 10f; f.recycleTime = 0.5f; }).Spawn(Vector3.zero, Quaternion.identity);
        fire.fire(Vector3.zero, 0);
        Run(0.25f);
        Assert.InRange(explosion.transform.localScale.x, 0.45f, 0.6f);
        Assert.InRange(fire.transform.position.z, 2f, 2.7f);
        Assert.InRange(fire.transform.localScale.x, 0.4f, 0.6f);
        Run(0.4f);
        Assert.Equal(1, ObjectPool.Count(explosionPrefab));
        Assert.False(fire.gameObject.activeSelf);
    }

    [Fact]
    public void AirStrike_DropsTheLevelsBombsAbovePlayerTheyBlowAndTheStrikeEnds()
    {
        PreferenceManager.setGameTutorialShown();
        AirStrikeScript strike = Make<AirStrikeScript>();
        strike.player = new GameObject("Player");
        strike.jet = new GameObject("Jet");
        strike.jet.transform.position = new Vector3(0, 20, -51);   // 3.3 a frame: the jet passes over the player between frames
        strike.bombPrefab = Prefab<AirStrikeBomb>(b => b.particles = Emitter(b));
        bool complete = false;
        Action onComplete = () => complete = true;
        AirStrikeScript.OnAirstrikeComplete += onComplete;
        Run(1 / 30f);
        strike.launchStrike();
        Run(0.6f);
        AirStrikeBomb[] bombs = Object.FindObjectsOfType<AirStrikeBomb>();
        Assert.Equal(10, bombs.Length);
        Assert.Equal(30 + 5 * PreferenceManager.getAirStrikeLevel(), Constants.AIRSTRIKE_DAMAGE);
        Run(0.8f);
        Assert.All(bombs, b => Assert.True(!b.renderer.enabled && b.particles.emit && b.particles.collider.enabled));
        Run(1.5f);
        Assert.Equal(10, ObjectPool.Count(strike.bombPrefab));
        Assert.False(complete);
        Run(2.8f);
        AirStrikeScript.OnAirstrikeComplete -= onComplete;
        Assert.True(complete && !strike.jet.activeSelf);
    }

    // A shake jitters the camera about its rest position across its view, never along it.
    [Fact]
    public void CameraShake_KeepsTheCamerasDepth()
    {
        CameraShake shake = Make<CameraShake>(new Vector3(0, 1.5f, -2));
        shake.shake = 0.5f;
        Run(0.2f);
        Assert.Equal(-2f, shake.transform.localPosition.z);
    }

    [Fact]
    public void Barricade_BreaksByItsRules()
    {
        BarricadeScript barricade = Make<BarricadeScript>();
        barricade.pieces = Enumerable.Range(0, 5).Select(i => Make<BarricadePiece>(new Vector3(i, 0, 0))).ToArray();
        foreach (BarricadePiece piece in barricade.pieces) piece.gameObject.AddComponent<Rigidbody>().isKinematic = true;
        barricade.breakPiece(0.9f);
        barricade.breakPiece(0.5f);
        barricade.breakPiece(0f);
        Assert.Equal(new[] { false, true, false, false, true }, barricade.pieces.Select(p => p.Animating).ToArray());
        Run(1.5f);
        Assert.Equal(new[] { true, false }, new[] { barricade.pieces[0].gameObject, barricade.pieces[1].gameObject }.Select(g => g.activeSelf).ToArray());
        barricade.resetBarrier();
        Assert.All(barricade.pieces, p => Assert.True(p.gameObject.activeSelf && !p.Animating));
        Assert.Equal(new Vector3(4, 0, 0), barricade.pieces[4].transform.localPosition);
    }

    // The menu's helicopter rotor spins 800 degrees a second; behind the menu the environment camera turns 5 a
    // second and Play pulses between 0.9 and 1.1 of its size. The FPS display, kept from the splash, shows its text.
    [Fact]
    public void Menu_TheRotorSpinsTheCameraTurnsPlayPulses_TheFpsDisplayShows()
    {
        using (var s = new Session(Session.TutorialDone))
        {
            s.Run("wait 1");
            Transform rotor = Scenes.FindAny("Rotor").transform;
            Quaternion spun = rotor.localRotation;
            s.Run("wait 0.1");
            Assert.Equal(80f, Quaternion.Angle(spun, rotor.localRotation), 0);
            s.Run("tap Skip", "wait 0.1");
            Transform env = Scenes.FindAny("EnvCamera").transform;
            float y = env.eulerAngles.y;
            float[] sizes = Enumerable.Range(0, 30).Select(i => { s.Run("wait 0.1"); return Scenes.FindAny("Play").transform.localScale.x; }).ToArray();
            Assert.Equal(y + 15f, env.eulerAngles.y, 1);
            Assert.InRange(sizes.Min(), 0.89f, 0.91f);
            Assert.InRange(sizes.Max(), 1.09f, 1.11f);
            Assert.Equal("FPSDisplay: active \"33.3 ms (30 fps)\"", s.Show("FPSDisplay"));
        }
    }

    // In a level the radar turns 100 degrees a second and the station's sign faces the camera; the aim reddens
    // on a unit ahead and whitens on the barrel once the player steps aside to it; the gun's shot (key Z) then
    // blows the barrel up, which goes 1.4 s later.
    [Fact]
    public void Level_RadarTurnsSignFaces_AimReddensOnAUnit_TheGunsShotBlowsUpTheBarrel()
    {
        using (var s = Session.InLevel())
        {
            Transform radar = Scenes.FindAny("Radar").transform, sign = Scenes.FindAny("StationSign").transform;
            Quaternion turned = radar.rotation;
            s.Run("wait 0.3");
            Assert.Equal(30f, Quaternion.Angle(turned, radar.rotation), 0);
            Assert.Equal(0f, Vector3.Angle(sign.forward, Camera.main.transform.position - sign.position), 1);
            tk2dSprite aim = Scenes.FindAny("aim").GetComponent<tk2dSprite>();
            for (int i = 0; i < 40 && !aim.color.Equals(Color.red); i++) s.Run("wait 0.5");
            Assert.Equal(Color.red, aim.color);

            BarrelScript barrel = Object.FindObjectOfType<BarrelScript>();
            s.Run("axis Joystick Horizontal -1", "wait 1", "axis Joystick Horizontal 0", "wait 0.1");
            Assert.Equal(Color.white, aim.color);
            Assert.True(barrel.renderer.enabled);
            s.Run("key Z", "wait 0.1");
            Assert.True(!barrel.renderer.enabled && barrel.particles.emit && barrel.particles.collider.enabled);
            s.Run("wait 1.4");
            Assert.Equal("Barrel: inactive", s.Show("Barrel"));
        }
    }

    // A rocket shakes the camera for 3 s from 0.2 s after it is fired, then the camera settles back; a spawned
    // soldier runs in and takes its fire pose once set on; the gun's shot (key Z) flashes its muzzle and plays
    // its shot clip.
    [Fact]
    public void Level_ARocketShakesTheCamera_ASoldierRunsThenAttacks_TheGunFlashes()
    {
        using (var s = Session.InLevel())
        {
            SoldierAnimScript soldier = Object.FindObjectOfType<EnemyTerroristScript>().anim;
            Assert.Equal(SoldierAnimScript.A_RUN, soldier.getAnimstate());
            Transform cam = Camera.main.transform;
            Vector3 rest = cam.localPosition;
            s.Run("axis Touchpad Horizontal -4", "wait 0.33", "axis Touchpad Horizontal 0", "tap btn_rocket", "wait 0.1");
            Assert.Equal(rest, cam.localPosition);
            s.Run("wait 0.2");
            Assert.NotEqual(rest, cam.localPosition);
            s.Run("wait 2.8");
            Assert.NotEqual(rest, cam.localPosition);
            s.Run("wait 0.2");
            Assert.Equal(rest, cam.localPosition);
            Assert.NotEqual(SoldierAnimScript.A_RUN, soldier.getAnimstate());

            TBullGunScript gun = Scenes.FindAny("Gun1").GetComponent<TBullGunScript>();
            s.Run("key Z");
            Assert.True(gun.Muzzle.activeSelf && gun.animation.IsPlaying("shot"));
        }
    }

    // The pointer over the barrel: the turret turns to it and a press shells it; the shell blows up on the
    // barrel, a blast that goes with its smoke 0.5 s later. The scope looks about as the pointer
    // moves, shells every 0.5 s while it is held, and its shells that hit nothing are gone 3 s after they left.
    [Fact]
    public void Pointer_TheTurretShellsWhereItPoints_TheScopeLooksAndShellsWhileHeld()
    {
        using (var s = Session.InLevel())
        {
            Transform turret = Scenes.FindAny("Turret").transform, barrel = Scenes.FindAny("Barrel").transform;
            Transform scope = Scenes.FindAny("Scope").transform;
            Quaternion rest = scope.rotation;
            Vector3 pointed = Camera.main.WorldToScreenPoint(barrel.position);
            s.Run("mouse " + (int)pointed.x + " " + (int)pointed.y, "wait 1");
            Assert.True(Quaternion.Angle(rest, scope.rotation) > 10f);
            Vector3 toBarrel = barrel.position - turret.position;
            Assert.Equal(0f, Vector3.Angle(turret.forward, toBarrel), 0);
            s.Run("press", "release", "wait 0.4");
            explosionScript blast = Object.FindObjectOfType<explosionScript>();
            Assert.NotNull(blast);
            Assert.InRange(Vector3.Distance(blast.transform.position, barrel.position), 0.5f, 2f);
            Assert.True(blast.GetComponent<ParticleEmitter>().emit);
            s.Run("wait 0.6");
            Assert.True(blast == null);

            Func<int> shells = () => Object.FindObjectsOfType<BulletScript>().Length;
            Transform crosshair = Scenes.FindAny("ScopeCrosshair").transform;
            s.Run("mouse 640 700", "wait 4");   // above the horizon: no ground for the turret
            Quaternion aimed = crosshair.localRotation;
            s.Run("press", "wait 1.3", "release");   // the crosshair turns only as a held pointer drags
            Assert.Equal(0f, Quaternion.Angle(aimed, crosshair.localRotation), 0);
            Assert.Equal(3, shells());
            s.Run("wait 2.5");
            Assert.Equal(1, shells());
            s.Run("wait 0.5");
            Assert.Equal(0, shells());
        }
    }

    // Rules of the placed helpers that only the game's code sets going: the HUD's skull points to a unit out
    // of sight on its side, the guns kick back and return, the editor's tool swaps the tagged trees for primitives;
    // the point-to-point loader keeps its first stage's ways.
    [Fact]
    public void PlacedHelpers_SkullPointsToAHiddenUnit_GunsKick_TreesAreReplaced()
    {
        using (var s = Session.InLevel())
        {
            SkullDistance skull = Object.FindObjectOfType<SkullDistance>();
            MeshRenderer unit = Scenes.FindAny("Tree1").GetComponent<MeshRenderer>();
            skull.launchSkull(Scenes.FindAny("FirstPersonController").transform, unit.transform, unit);
            s.Run("wait 0.1");
            Assert.Equal(new[] { -290f, -1f }, new[] { skull.transform.localPosition.x, skull.transform.localScale.x });
            unit.transform.position = new Vector3(0, 0, 10);
            s.Run("wait 0.1");
            Assert.Equal(Vector3.zero, skull.transform.localScale);

            GunAnimScript kick = Object.FindObjectOfType<GunAnimScript>();
            kick.Gun1Call();
            s.Run("wait 0.35");
            Assert.InRange(kick.Gun1Parent.transform.localPosition.z, -0.038f, -0.035f);
            s.Run("wait 0.2");
            Assert.Equal(0f, kick.Gun1Parent.transform.localPosition.z, 3);

            Object.FindObjectOfType<TreeReplacer>().execute = true;
            s.Run("wait 0.1");
            Assert.Equal("Tree1: inactive", s.Show("Tree1"));
            Assert.Equal(3, GameObject.Find("tree parent").transform.childCount);

            object ways = typeof(PABLevelLoader).GetField("AirPoints", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .GetValue(Object.FindObjectOfType<PABLevelLoader>());
            Assert.Equal(new Vector3(20, 0, 30), Assert.Single((System.Collections.Generic.List<PABDO>)ways).endPos);
        }
    }

    // The tutorial's zombies: a second hit while the first plays plays the other hit clip; death falls back.
    [Fact]
    public void TutorialZombie_PlaysItsHitAndDeathClips()
    {
        using (var s = new Session())
        {
            s.Run("wait 1");
            ZombieAnimationHandler zombie = Scenes.FindAny("Zombie1").GetComponent<ZombieAnimationHandler>();
            zombie.playAnimation(ZombieAnimationHandler.AnimState.Hit);
            zombie.playAnimation(ZombieAnimationHandler.AnimState.Hit);
            Assert.True(zombie.animation.IsPlaying("hit2"));
            zombie.playAnimation(ZombieAnimationHandler.AnimState.Die);
            Assert.True(zombie.animation.IsPlaying("fallBack"));
        }
    }

    [Fact]
    public void LevelManager_SetsTheTiersCountsHealthAndBossLevels()
    {
        LevelManager fifth = new LevelManager(5), tenth = new LevelManager(10);
        Assert.Equal(new[] { 13f, 3f, 0f, 1f, 14f, 4f, 2f, 2f }, new[] { fifth, tenth }.SelectMany(l =>
            new[] { l.getEnemySoldierCount(), l.getEnemyCommandoCount(), l.getEnemyTankCount(), l.getEnemyCopterCount() }));
        Assert.True(tenth.getBossStatus() && !fifth.getBossStatus());
        Assert.Equal(20f * (float)Math.Pow(1.01, 5), fifth.getEnemyHealth(1), 3);   // doubled in the tutorial
        PreferenceManager.setGameTutorialShown();
        Assert.Equal(10f * (float)Math.Pow(1.01, 5), fifth.getEnemyHealth(1), 3);
        Assert.Equal(500f, tenth.getEnemyHealth(5));
    }
}
