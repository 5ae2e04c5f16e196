using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        // The level's props and effects: the aim that reddens on an enemy, a barrel beside the line of fire, a gun
        // turret that turns to the pointer and shells what it points at, the guns' recoil, the HUD's timer and
        // skull, the station's decorations, the trees, a cable, the sky's tints and the point-to-point positions.
        static void LevelProps(GameObject level, GameObject player, GameObject hud, GameObject prefabs)
        {
            HudScript hudScript = hud.GetComponent<HudScript>();
            GameObject cameraObject = FindAny("Main Camera");

            hudScript.aim = Obj("aim", cameraObject);
            hudScript.aim.transform.localPosition = Vector3.zero;
            Add<tk2dSprite>(hudScript.aim);
            AimColorHanler aimColor = Add<AimColorHanler>(hudScript.aim);
            aimColor.red = Color.red;
            aimColor.white = Color.white;
            aimColor.rayCastLength = 100f;

            // Two metres left of the line of fire: the gun's shot (key Z) hits it once the player has stepped aside.
            GameObject barrel = Obj("Barrel", new Vector3(-2.5f, 0, 0), level, "Barrel");
            BoxCollider barrelBody = Add<BoxCollider>(barrel);
            barrelBody.size = new Vector3(1.6f, 2f, 1.6f);
            barrelBody.center = new Vector3(0, 1, 0);
            Add<MeshRenderer>(barrel);
            Add<AudioSource>(barrel);
            BarrelScript barrelScript = Add<BarrelScript>(barrel);
            barrelScript.particles = Add<ParticleEmitter>(Obj("Fire", barrel));
            Add<SphereCollider>(barrelScript.particles.gameObject).isTrigger = true;
            barrelScript.reset();

            // The turret: it turns to where the pointer points on the ground and shells it on a press; its shells fly on for
            // 3 s at most and blow up, with a puff of smoke, on what they hit.
            GameObject blast = Obj("Blast", prefabs);
            Add<explosionScript>(blast);
            Add<ParticleEmitter>(blast);
            Add<ParticleAnimator>(blast);
            Add<SmokeScript>(blast);
            Bullet shell = Add<Bullet>(Obj("TurretShell", prefabs));
            Add<SphereCollider>(shell.gameObject).radius = 0.3f;
            shell.shootSpeed = 40f;
            shell.explosionPrefab = FindAny("Explosion").GetComponent<Explosion>();
            Add<BulletScript>(shell.gameObject).explosionParticle = blast;
            GameObject turretObject = Obj("Turret", new Vector3(4, 0, -12), level);
            Turret turret = Add<Turret>(turretObject);
            turret.bulletPrefab = shell;
            GameObject gun = Obj("TurretGun", turretObject);
            gun.transform.localPosition = new Vector3(0, 1, 1.5f);
            turret.gun = gun.transform;
            // The spotter's scope beside it looks about as the pointer moves and shells while the pointer is held;
            // its crosshair turns as the pointer drags.
            GameObject scope = Obj("Scope", new Vector3(-4, 2, -12), level);
            Add<SimpleSmoothMouseLook>(scope).bulletPrefab = shell;
            Add<AimScript>(Obj("ScopeCrosshair", scope));

            GunAnimScript kick = Add<GunAnimScript>(FindAny("GunParent"));
            kick.Gun1Parent = FindAny("Gun1");
            kick.Gun2Parent = FindAny("Gun2");

            GameTimer timer = hudScript.timerScript = Add<GameTimer>(Obj("timePanel", hud));
            hudScript.timePanel = timer.gameObject;
            timer.txtTime = Text("txtTime", timer.gameObject);
            SkullDistance skull = Add<SkullDistance>(Obj("Skull", hud));
            skull.skull = Add<tk2dSprite>(skull.gameObject);
            skull.HudItems = hudScript.hudItems;

            Add<Rotate>(Obj("Radar", new Vector3(8, 6, -14), level));
            Add<SceneToUIPosition>(Obj("StationSign", new Vector3(5, 3, -12), level));
            Add<DayNightCycle>(Obj("Sky", level)).colors = new[] { new Color(1f, 0.9f, 0.8f, 1f), new Color(0.2f, 0.2f, 0.4f, 1f) };

            // Billboard trees (T4M) along the track, and the editor's tool that swaps them for primitives.
            for (int i = 0; i < 3; i++)
            {
                GameObject tree = Obj("Tree" + (i + 1), new Vector3(-10, 0, -15 + 10 * i), level, "tree");
                T4MBillBObjSC billboard = Add<T4MBillBObjSC>(tree);
                billboard.Render = Add<MeshRenderer>(tree);
                billboard.Transf = tree.transform;
            }
            Add<TreeReplacer>(Obj("TreeReplacer", level));

            BezierScript cable = Add<BezierScript>(Obj("Cable", level));
            Add<LineRenderer>(cable.gameObject);
            cable.start = Obj("CableStart", new Vector3(-6, 5, -8), cable.gameObject);
            cable.middle = Obj("CableMiddle", new Vector3(0, 3, -8), cable.gameObject);
            cable.end = Obj("CableEnd", new Vector3(6, 5, -8), cable.gameObject);

            // The point-to-point mission's positions for its first stage: the player's and each unit kind's ways.
            GameObject stage = Obj("Level_1", Add<PABLevelLoader>(Obj("PABLevels", level)).gameObject);
            Obj("PlayerPosition", new Vector3(0, 0, -10), stage);
            foreach (string kind in new[] { "Soldier", "Vehicle", "Copter" })
            {
                GameObject way = Obj(kind, stage);
                Obj("p1", new Vector3(-20, 0, 30), Obj("Start", way));
                Obj("p1", new Vector3(20, 0, 30), Obj("End", way));
            }
        }
    }
}
