using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The scene components' rules, each on a small object of its own, frames of 1/30 s.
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
    public void MotionComponents_TurnBobPulseWalkAndFollowAtTheirRates()
    {
        Rotate rotate = Make<Rotate>();
        RotateX rotateX = Make<RotateX>();
        RotateCamera turn = Make<RotateCamera>();
        turn.environmentCamera = turn.transform;
        turn.cameraRotSpeed = 30f;
        BobbingScript bob = Make<BobbingScript>();
        bob.height = 1f;
        bob.speed = 2f;
        bob.bob(true);
        ScaleAnimation pulse = Make<ScaleAnimation>();
        pulse.limit = 0.2f;
        SMTest mover = Make<SMTest>();
        AI ai = Make<AI>();
        ai.self = ai.gameObject.AddComponent<NavMeshAgent>();
        ai.target = new GameObject("Target").transform;
        ai.target.position = new Vector3(0, 0, 10);
        Input.PressKey(KeyCode.RightArrow);
        Run(0.5f);
        Assert.Equal(new[] { 50, 320, 15 }, new MonoBehaviour[] { rotate, rotateX, turn }.Select(r => Mathf.RoundToInt(r.transform.eulerAngles.y)).ToArray());
        Assert.InRange(bob.transform.position.y, 0.4f, 0.6f);
        Assert.InRange(pulse.transform.localScale.x, 1.05f, 1.15f);   // down to 0.8, then up
        Assert.Equal(0.333f, mover.transform.position.x, 3);
        Assert.InRange(ai.transform.position.z, 1.5f, 2f);
        bob.bob(false);
        float y = bob.transform.position.y;
        pulse.enabled = false;
        Run(0.2f);
        Assert.Equal(y, bob.transform.position.y);
        Assert.Equal(Vector3.one, pulse.transform.localScale);
    }

    [Fact]
    public void Effects_ShakeShrinkFlyAndGoBackToThePoolOrAway()
    {
        CameraShake shake = Make<CameraShake>(new Vector3(1, 2, 3));
        shake.shake = 0.3f;
        Run(1 / 30f);
        Assert.NotEqual(new Vector3(1, 2, 3), shake.transform.localPosition);
        Explosion explosionPrefab = Prefab<Explosion>(e => { e.duration = 0.5f; e.animationCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1)); });
        Explosion explosion = explosionPrefab.Spawn(Vector3.zero, Quaternion.identity);
        FireEffectParticleScript fire = Prefab<FireEffectParticleScript>(f => { f.movementSpeed = 10f; f.recycleTime = 0.5f; }).Spawn(Vector3.zero, Quaternion.identity);
        fire.fire(Vector3.zero, 0);
        SmokeScript smoke = Make<SmokeScript>();
        ParticleEmitter emitter = smoke.gameObject.AddComponent<ParticleEmitter>();
        ParticleAnimator animator = smoke.gameObject.AddComponent<ParticleAnimator>();
        GameObject blast = Make<explosionScript>().gameObject;
        Run(0.25f);
        Assert.InRange(explosion.transform.localScale.x, 0.45f, 0.6f);
        Assert.InRange(fire.transform.position.z, 2f, 2.7f);
        Assert.InRange(fire.transform.localScale.x, 0.4f, 0.6f);
        Run(0.4f);
        Assert.Equal(new Vector3(1, 2, 3), shake.transform.localPosition);
        Assert.Equal(1, ObjectPool.Count(explosionPrefab));
        Assert.False(fire.gameObject.activeSelf);
        Assert.True(!emitter.emit && animator.autodestruct && blast != null);
        Run(0.4f);
        Assert.True(blast == null);
    }

    [Fact]
    public void GunsAndAnimations_KickFlashAndPlayTheirClips()
    {
        GunAnimScript kick = Make<GunAnimScript>();
        kick.Gun1Parent = new GameObject("Gun1");
        kick.Gun1Call();
        TBullGunScript gun = Make<TBullGunScript>();
        gun.gameObject.AddComponent<AudioSource>();
        Animation clips = gun.gameObject.AddComponent<Animation>();
        gun.Muzzle = new GameObject("Muzzle");
        gun.reloadSound = Make<AudioSource>();
        gun.fire();
        Assert.True(gun.Muzzle.activeSelf && gun.audio.isPlaying && clips.IsPlaying("shot"));
        Run(0.35f);
        Assert.InRange(kick.Gun1Parent.transform.localPosition.z, -0.038f, -0.035f);
        Assert.False(gun.Muzzle.activeSelf);
        gun.reload();
        Run(0.2f);
        Assert.True(clips.IsPlaying("reload") && !gun.reloadSound.isPlaying);
        Assert.Equal(0f, kick.Gun1Parent.transform.localPosition.z, 3);

        SoldierAnimScript soldier = Make<SoldierAnimScript>(Vector3.one);
        soldier.animator = soldier.gameObject.AddComponent<Animator>();
        soldier.setAnimState(SoldierAnimScript.A_FIRE_POSE);
        soldier.gameObject.SetActive(false);
        soldier.gameObject.SetActive(true);
        Assert.Equal(4, soldier.getAnimstate());
        Assert.Equal(Vector3.zero, soldier.transform.localPosition);
        ZombieAnimationHandler zombie = Make<ZombieAnimationHandler>();
        Animation zombieClips = zombie.gameObject.AddComponent<Animation>();
        zombie.playAnimation(ZombieAnimationHandler.AnimState.Hit);
        zombie.playAnimation(ZombieAnimationHandler.AnimState.Hit);
        Assert.True(zombieClips.IsPlaying("hit2"));
        zombie.playAnimation(ZombieAnimationHandler.AnimState.Die);
        Assert.True(zombieClips.IsPlaying("fallBack"));
    }

    [Fact]
    public void AirStrike_DropsTheLevelsBombsAbovePlayerTheyBlowAndTheStrikeEnds()
    {
        PreferenceManager.setGameTutorialShown();
        AirStrikeScript strike = Make<AirStrikeScript>();
        strike.player = new GameObject("Player");
        strike.jet = new GameObject("Jet");
        strike.jet.transform.position = new Vector3(0, 20, -50);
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

    [Fact]
    public void BarrelAndBarricade_BlowAndBreakByTheirRules()
    {
        BarrelScript barrel = Make<BarrelScript>();
        barrel.particles = Emitter(barrel);
        barrel.reset();
        barrel.playExplosion();
        Assert.True(barrel.renderer.enabled);   // not during the tutorial
        PreferenceManager.setGameTutorialShown();
        barrel.playExplosion();
        Assert.True(!barrel.renderer.enabled && barrel.particles.emit && barrel.particles.collider.enabled);

        BarricadeScript barricade = Make<BarricadeScript>();
        barricade.pieces = Enumerable.Range(0, 5).Select(i => Make<BarricadePiece>(new Vector3(i, 0, 0))).ToArray();
        foreach (BarricadePiece piece in barricade.pieces) piece.gameObject.AddComponent<Rigidbody>().isKinematic = true;
        barricade.breakPiece(0.9f);
        barricade.breakPiece(0.5f);
        barricade.breakPiece(0f);
        Assert.Equal(new[] { false, true, false, false, true }, barricade.pieces.Select(p => p.Animating).ToArray());
        Run(1.5f);
        Assert.Equal(new[] { false, true, false }, new[] { barrel.gameObject, barricade.pieces[0].gameObject, barricade.pieces[1].gameObject }.Select(g => g.activeSelf).ToArray());
        barricade.resetBarrier();
        Assert.All(barricade.pieces, p => Assert.True(p.gameObject.activeSelf && !p.Animating));
        Assert.Equal(new Vector3(4, 0, 0), barricade.pieces[4].transform.localPosition);
    }

    [Fact]
    public void SceneHelpers_PointAtHiddenEnemiesColourTheAimReplaceTreesAndLoadTheMenu()
    {
        Color grey = new Color(0.5f, 0.5f, 0.5f, 1f);
        Make<Camera>().tag = "MainCamera";
        SkullDistance skull = Make<SkullDistance>();
        skull.HudItems = new GameObject("HudItems");
        MeshRenderer enemy = Make<MeshRenderer>(new Vector3(-10, 0, -10));
        skull.launchSkull(new GameObject("Player").transform, enemy.transform, enemy);
        AimColorHanler aim = Make<AimColorHanler>();
        tk2dSprite sprite = aim.gameObject.AddComponent<tk2dSprite>();
        aim.red = Color.red;
        aim.white = grey;
        BoxCollider target = Make<BoxCollider>(new Vector3(0, 0, 3));
        target.tag = "enemy";
        GameObject[] trees = { new GameObject("A"), new GameObject("B") };
        foreach (GameObject tree in trees) tree.tag = "tree";
        trees[1].transform.position = Vector3.one;
        Make<TreeReplacer>().execute = true;
        Run(0.1f);
        Assert.Equal(new[] { -290f, -1f }, new[] { skull.transform.localPosition.x, skull.transform.localScale.x });   // behind, on the left
        Assert.Equal(Color.red, sprite.color);
        Assert.True(trees.All(t => !t.activeSelf));
        Assert.Equal(trees.Select(t => t.transform.position), GameObject.Find("tree parent").GetComponentsInChildren<Transform>().Skip(1).Select(t => t.position));
        enemy.transform.position = new Vector3(0, 0, 10);
        target.tag = "Untagged";
        Run(0.1f);
        Assert.Equal(Vector3.zero, skull.transform.localScale);
        Assert.Equal(grey, sprite.color);

        Host.Scenes.Register();
        Make<FPSDisplay>(Vector3.zero, "FPS");
        GameObject waiter = Make<WaitScene>().gameObject;
        Run(0.9f);
        Assert.True(waiter != null);
        Run(0.3f);
        Assert.True(waiter == null && Application.loadedLevelName == "Menus");
        Assert.NotNull(GameObject.Find("FPS"));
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
