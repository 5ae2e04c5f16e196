using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        // Level1..Level12 share one builder: the player walks in from the station, the enemies stand ahead.
        static void Level()
        {
            GameObject prefabs = Engine.Prefab(Obj("Prefabs"));
            Add<EnergyHandler>(Obj("EnergyHandler"));

            GameObject level = Obj("Level", null, "Level");
            Level1 level1 = Add<Level1>(level);
            LevelSwitchHandler switchHandler = Add<LevelSwitchHandler>(Obj("LevelSwitchHandler", level));

            GameObject player = Obj("FirstPersonController", new Vector3(0, 0, -20), null, Constants.T_PLAYER);
            PlayerScript playerScript = Add<PlayerScript>(player);
            Add<NavMeshAgent>(player).speed = 4f;
            Add<BoxCollider>(player);
            playerScript.playerfinalposition = Obj("PlayerFinalPosition", new Vector3(0, 0, -10), level);
            playerScript.guns = Obj("Guns", player);
            playerScript.fadeScript = Add<tk2dFadingScript>(Obj("Fade", player));

            GameObject cameraObject = Obj("Main Camera", player, "MainCamera");
            cameraObject.transform.localPosition = new Vector3(0, 1.5f, 0);
            Add<Camera>(cameraObject);
            MouseLook mouseLook = Add<MouseLook>(cameraObject);
            mouseLook.Player = player;
            mouseLook._cam = cameraObject.GetComponent<Camera>();
            mouseLook.bulletCastPoint = Obj("BulletCastPoint", cameraObject).transform;
            mouseLook.missilePosition = Obj("MissilePosition", cameraObject).transform;
            mouseLook.missileZoomPosition = Obj("MissileZoomPosition", cameraObject).transform;
            mouseLook.tbull_NewGuns = new TBullGunScript[11];
            for (int i = 0; i < 11; i++)
            {
                GameObject gun = Obj("Gun" + (i + 1), playerScript.guns, null, false);
                mouseLook.tbull_NewGuns[i] = Add<TBullGunScript>(gun);
                mouseLook.tbull_NewGuns[i].Muzzle = Obj("Muzzle", gun);
            }

            Bullet bullet = Add<Bullet>(Obj("Bullet", prefabs, "Rocket"));
            Add<SphereCollider>(bullet.gameObject).isTrigger = true;
            bullet.explosionPrefab = Add<Explosion>(Obj("Explosion", prefabs));
            mouseLook.bulletPrefab = bullet;
            LaserMissile missile = Add<LaserMissile>(Obj("LaserMissile", prefabs, "Rocket"));
            missile.blastCollider = Add<SphereCollider>(Obj("Blast", missile.gameObject));
            mouseLook.missile = missile;

            GameObject hud = Obj("HUDCamera", null, Constants.T_HUD);
            Add<tk2dCamera>(hud);
            HudScript hudScript = Add<HudScript>(hud);
            mouseLook.rocketFireButton = Button("btn_rocket", hud, null, null);
            Button("btn_zoom", hud, cameraObject, "ZoomAim");
            Button("health-title", hud, hud, "OnHealthBtnPressed");
            hudScript.RocketButton = mouseLook.rocketFireButton;
            hudScript.HealthButton = Scenes.FindAny("health-title");
            hudScript.newUnitDialogue = Obj("NewUnitDialogue", hud, null, false);
            hudScript.pausePanel = Obj("PausePanel", hud, null, false);
            hudScript.AddRocketPanel = Obj("AddRocketPanel", hud, null, false);
            hudScript.TutorialPanel = Obj("TutorialPanel", hud, null, false);
            hudScript.levelFailComplete = Add<LevelCompleteFailScript>(Obj("LevelCompleteFail", hud, null, false));

            level1.enemies = new GameObject[0];
        }
    }
}
