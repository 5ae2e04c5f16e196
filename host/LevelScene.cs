/*
 * Builds the scene for every numbered level from code. It creates a prefabs holder and the level
 * root with its Level1 script. It then makes the player, with the camera as its child carrying the
 * guns and the rocket setup, followed by the HUD camera with its buttons, panels and effects, and
 * the station's train. The five part builders run last, because each one finds by name objects
 * made here. The tutorial is added only when the loaded scene is Level1.
 */
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        // Level1..Level12 share one builder: the player walks in from the station, the enemies stand ahead.
        static void Level()
        {
            // Objects made under this holder are the templates the level's scripts are handed,
            // such as the bullet, explosion, missile and enemies.
            GameObject prefabs = Engine.Prefab(Obj("Prefabs"));
            Add<EnergyHandler>(Obj("EnergyHandler"));

            GameObject level = Obj("Level", null, "Level");
            Level1 level1 = Add<Level1>(level);
            // The recycler gets the same Level1 instance as its source of the level's enemies.
            Add<CustomRecycling>(level).levelsEnemies = level1;
            LevelSwitchHandler switchHandler = Add<LevelSwitchHandler>(Obj("LevelSwitchHandler", level));

            // The camera is made first so that MouseLook starts before PlayerScript asks it for the gun.
            GameObject cameraObject = Obj("Main Camera", null, "MainCamera");
            // The player starts at z -20 and walks to PlayerFinalPosition at z -10.
            GameObject player = Obj("FirstPersonController", new Vector3(0, 0, -20), null, Constants.T_PLAYER);
            // As a child, the camera moves with the player, its eye 1.5 m above the player's
            // origin.
            cameraObject.transform.parent = player.transform;
            cameraObject.transform.localPosition = new Vector3(0, 1.5f, 0);
            PlayerScript playerScript = Add<PlayerScript>(player);
            Add<NavMeshAgent>(player).speed = 4f;
            Add<BoxCollider>(player);
            playerScript.playerfinalposition = Obj("PlayerFinalPosition", new Vector3(0, 0, -10), level);

            Add<Camera>(cameraObject);
            Add<CameraShake>(cameraObject).camTransform = cameraObject.transform;   // a rocket shakes the camera itself
            MouseLook mouseLook = Add<MouseLook>(cameraObject);
            mouseLook.Player = player;
            // The Camera component was added above, so GetComponent finds it.
            mouseLook._cam = cameraObject.GetComponent<Camera>();
            mouseLook.bulletCastPoint = Obj("BulletCastPoint", cameraObject).transform;
            mouseLook.bulletCastPoint.localPosition = Vector3.zero;   // the gun's shots leave from the eye
            mouseLook.missilePosition = Obj("MissilePosition", new Vector3(0, 1.5f, -19), cameraObject).transform;
            mouseLook.missileZoomPosition = Obj("MissileZoomPosition", new Vector3(0, 1.5f, -19), cameraObject).transform;
            playerScript.guns = Obj("Guns", cameraObject);
            Add<BobbingScript>(playerScript.guns);
            mouseLook.GunParent = Obj("GunParent", playerScript.guns);
            // Eleven inactive gun slots, each with its own Muzzle and Animation. Slot i is named
            // Gun(i+1), so LevelProps' lookup of Gun1 and Gun2 gets slots 0 and 1.
            mouseLook.tbull_NewGuns = new TBullGunScript[11];
            for (int i = 0; i < 11; i++)
            {
                GameObject gun = Obj("Gun" + (i + 1), mouseLook.GunParent, null, false);
                mouseLook.tbull_NewGuns[i] = Add<TBullGunScript>(gun);
                Add<Animation>(gun);
                mouseLook.tbull_NewGuns[i].Muzzle = Obj("Muzzle", gun);
            }

            // The trigger sphere lets the bullet register hits without bouncing; its explosion is
            // another template under prefabs.
            Bullet bullet = Add<Bullet>(Obj("Bullet", prefabs, "Rocket"));
            Add<SphereCollider>(bullet.gameObject).isTrigger = true;
            bullet.explosionPrefab = Add<Explosion>(Obj("Explosion", prefabs));
            mouseLook.bulletPrefab = bullet;
            // The rocket leaves a metre ahead of the camera, flies straight on and, on touching something, blows
            // up: its blast hurts the enemies near. It blasts on past the 2 s after which MouseLook readies the next.
            LaserMissile missile = Add<LaserMissile>(Obj("LaserMissile", prefabs, "Rocket"));
            missile.collider = Add<BoxCollider>(missile.gameObject);
            missile.collider.isTrigger = true;
            missile.movementSpeed = 30f;
            missile.blastTime = 2.5f;
            SphereCollider blast = Add<SphereCollider>(Obj("blast", missile.gameObject));
            blast.radius = 3f;
            blast.isTrigger = true;
            // The blast sphere starts disabled, so it hits nothing while the missile is in flight.
            blast.enabled = false;
            missile.blastCollider = blast;
            mouseLook.missile = missile;

            GameObject hud = Obj("HUDCamera", null, Constants.T_HUD);
            Add<Camera>(hud);
            HudScript hudScript = Add<HudScript>(hud);
            hudScript.hudCamera = Add<tk2dCamera>(hud);
            hudScript.guns = playerScript.guns;
            // HudScript and PlayerScript share this one HUDItems object.
            hudScript.hudItems = playerScript.HUDItems = Obj("HUDItems", hud);
            // The rocket button gets no target or method; MouseLook and HudScript both keep a
            // reference to it instead.
            mouseLook.rocketFireButton = Button("btn_rocket", hudScript.hudItems, null, null);
            Button("btn_zoom", hudScript.hudItems, cameraObject, "ZoomAim");
            Button("health-title", hudScript.hudItems, hud, "OnHealthBtnPressed");
            mouseLook.jsRend = new[] { Add<SpriteRenderer>(Obj("Joystick", hudScript.hudItems)) };
            hudScript.RocketButton = mouseLook.rocketFireButton;
            // Finds the health button made two lines above.
            hudScript.HealthButton = Scenes.FindAny("health-title");
            hudScript.newUnitDialogue = Obj("NewUnitDialogue", hud, null, false);
            hudScript.pausePanel = Obj("PausePanel", hud, null, false);
            hudScript.AddRocketPanel = Obj("AddRocketPanel", hud, null, false);
            Buttons(hudScript.AddRocketPanel, hud, "toBuyRocket", "OnCancelAddRocket");
            hudScript.TutorialPanel = Obj("TutorialPanel", hud, null, false);
            hudScript.levelFailComplete = Add<LevelCompleteFailScript>(Obj("LevelCompleteFail", hud, null, false));

            playerScript.BloodSplat = Obj("BloodSplat", hud, null, false);
            playerScript.TotalUnitsDialogue = Obj("TotalUnitsDialogue", hud, null, false);
            // Three hit effects, HitEffect1 to HitEffect3, all inactive.
            playerScript.hitEffects = new GameObject[3];
            for (int i = 0; i < 3; i++) playerScript.hitEffects[i] = Obj("HitEffect" + (i + 1), hud, null, false);
            tk2dFadingScript fade = playerScript.fadeScript = Add<tk2dFadingScript>(Obj("Fade", hud));
            fade.overlay = Add<tk2dSprite>(Obj("Overlay", fade.gameObject));
            Add<MeshRenderer>(fade.overlay.gameObject);

            // The station: the train the player boards when the level is won, and where it takes him.
            GameObject train = Obj("Train", new Vector3(5, 0, -10), level, "Trains");
            // Each of the four switch arrays holds one element, and entry 0 of each belongs
            // together: the stop, the destination, the train and the mission position.
            switchHandler.levelTrainPoistionsPositions = new[] { Obj("TrainStop", new Vector3(4, 0, -10), level) };
            switchHandler.trainsDestinations = new[] { Obj("TrainDestination", new Vector3(60, 0, -10), level).transform };
            switchHandler.stationTrains = new[] { train };
            switchHandler.missionPositions = new[] { playerScript.playerfinalposition.transform };

            level1.enemies = new GameObject[0];   // the spawner brings the level's units; the tutorial places its own

            // Order matters: each part builder relies on what was made above, and through FindAny
            // on names made here, such as LaserMissile, Explosion, GunParent and NewUnitDialogue.
            LevelStore(level, player, hud, prefabs);
            LevelHud(level, player, hud, prefabs);
            LevelDialogs(level, player, hud, prefabs);
            LevelSpawning(level, player, hud, prefabs);
            LevelProps(level, player, hud, prefabs);
            // The one shared builder checks the loaded scene's name, so only Level1 gets the
            // tutorial.
            if (Application.loadedLevelName == Constants.SceneName.Level1) LevelTutorial(level, player, hud, prefabs);
        }

        // A placed enemy's body: tagged enemy, a man-sized collider, a kinematic body, an agent and an animator.
        static GameObject EnemyBody(string name, Vector3 position, GameObject level)
        {
            // The box reaches from the ground up to 2 m because its centre is raised by half its
            // height. The body is kinematic, so physics does not push the enemy while its agent
            // moves it.
            GameObject enemy = Obj(name, position, level, "enemy");
            BoxCollider body = Add<BoxCollider>(enemy);
            body.size = new Vector3(1, 2, 1);
            body.center = new Vector3(0, 1, 0);
            Add<Rigidbody>(enemy).isKinematic = true;
            Add<NavMeshAgent>(enemy);
            Add<Animator>(enemy);
            return enemy;
        }
    }
}
