/*
 * Builds the level's gameplay tutorial objects and, unless a tutorial preference returns true,
 * Level1's six zombies. A TutorialScript on an active root is handed every dialog, arrow and
 * civilian made here, plus HUD buttons, the joystick and a camera found by name, so those HUD
 * objects must already exist when this runs. Each dialog's button targets the root, so its message
 * reaches TutorialScript. After this method returns, Build's Fill gives placeholders to any
 * tutorial slot still empty.
 */
using TouchControlsKit.SpriteRender;
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        // Level1's gameplay tutorial: its dialogs, each with a continue button named after its handler, the
        // arrows, the civilians who run off when the train arrives, and the enemies where the rockets go.
        static void LevelTutorial(GameObject level, GameObject player, GameObject hud, GameObject prefabs)
        {
            GameObject root = Obj("Tutorial");
            TutorialScript tutorial = Add<TutorialScript>(root);
            // Dialogs start hidden; the handler string is both the button's name and the message
            // sent to TutorialScript.
            tutorial.welcomeDialog = TutorialDialog(root, "WelcomeDialog", "OnWelcomeContinuePressed");
            tutorial.moveDialog = TutorialDialog(root, "MoveDialog", "OnTouchContinuePressed");
            tutorial.fireDialogue = TutorialDialog(root, "FireDialog", "OnFireContinuePressed");
            tutorial.moveLeftDialog = TutorialDialog(root, "MoveLeftDialog", "moveLeftShootDialogContinue");
            tutorial.zoomDialog = TutorialDialog(root, "ZoomDialog", "OnZoomContinuePressed");
            tutorial.airstrikeDialog = TutorialDialog(root, "AirstrikeDialog", "OnAirstrikeContinuePressed");
            tutorial.crouchDialogue = TutorialDialog(root, "CrouchDialog", "OnCrouchContinuePressed");
            tutorial.crouchUpDialogue = TutorialDialog(root, "CrouchUpDialog", "OnCrouchUpContinuePressed");
            tutorial.tutorialCompleteDialog = TutorialDialog(root, "TutorialCompleteDialog", "onTutorialContinuePressed");
            tutorial.FireArrow = Obj("FireArrow", root, null, false);
            tutorial.ZoomArrow = Obj("ZoomArrow", root, null, false);
            tutorial.moveArrows = Obj("MoveArrows", root, null, false);
            tutorial.trainZombie = Obj("TrainZombie", root, null, false);
            tutorial.Arrows = new GameObject[6];
            // Six inactive arrows, Arrow0 to Arrow5, indexed from zero.
            for (int i = 0; i < 6; i++) tutorial.Arrows[i] = Obj("Arrow" + i, root, null, false);

            // The tutorial turns the player (MainCamera) and straightens the looking camera (MainCamera1).
            tutorial.MainCamera = player;
            // FindAny returns an active match first, else an inactive one, else null, so each HUD
            // lookup below depends on that exact object name.
            tutorial.MainCamera1 = FindAny("Main Camera");
            // The rocket button fills both fields, so btnFire and rocketFireButton point at one
            // object.
            tutorial.rocketFireButton = tutorial.btnFire = FindAny("btn_rocket");
            tutorial.btnZoom = FindAny("btn_zoom");
            tutorial.btnHealthUp = FindAny("health-title");
            tutorial.btnAirstrike = FindAny("OnAirStrikePressed");
            tutorial.btnInVul = FindAny("OnInvulPressed");
            tutorial.btnMines = FindAny("OnMinesPressed");
            tutorial.btnLaser = FindAny("OnLaserMissilePressed");
            tutorial.courchBtn = FindAny("onCrouch");
            // Add reuses a JoystickSpriteRenderer already on the joystick rather than adding a
            // second one.
            tutorial.moveJs = Add<JoystickSpriteRenderer>(FindAny("Joystick"));

            tutorial.civilians = new GameObject[3];
            tutorial.civiliansTargets = new Transform[3];
            for (int i = 0; i < 3; i++)
            {
                // Civilian i stands at x = 3i - 3, so at -3, 0 and 3, all at z -6.
                Civilians civilian = Add<Civilians>(Obj("Civilian" + i, new Vector3(3 * i - 3, 0, -6), root));
                Add<NavMeshAgent>(civilian.gameObject);
                Add<Animator>(civilian.gameObject);
                Add<SoldierAnimScriptCopy>(civilian.gameObject);
                // Its target sits at x = 12i - 12, so at -12, 0 and 12, far back at z -30.
                civilian.targetInitial = Obj("CivilianTarget" + i, new Vector3(12 * i - 12, 0, -30), root).transform;
                tutorial.civilians[i] = civilian.gameObject;
                // The same transforms go into civiliansTargets, index for index with civilians.
                tutorial.civiliansTargets[i] = civilian.targetInitial;
            }

            // The six zombies of Level1 while the tutorial runs, where its rockets go: one on the fire arrow's
            // line, two 40 degrees to the left of it, three on the line the zoom dialog turns the player to.
            if (PreferenceManager.getGameTutorialShowin()) return;
            Vector3[] spots =
            {
                new Vector3(-3.5f, 0, -2.6f), new Vector3(-8.5f, 0, -6.7f), new Vector3(-8, 0, -5.5f),
                new Vector3(2.6f, 0, -0.2f), new Vector3(3.7f, 0, -0.6f), new Vector3(4.8f, 0, -1)
            };
            // Precondition: the level object already carries a Level1 component.
            Level1 level1 = level.GetComponent<Level1>();
            // Sized from spots, so one more spot yields one more zombie, named Zombie1 onward.
            level1.enemies = new GameObject[spots.Length];
            for (int i = 0; i < spots.Length; i++)
            {
                GameObject enemy = level1.enemies[i] = EnemyBody("Zombie" + (i + 1), spots[i], level);
                EnemyScript script = Add<EnemyScript>(enemy);
                script.health = 100;
                script.fireDistance = 35;
                script.fireRate = 1;
                // Obj sets the world position after parenting, so spot (-3.5, 0, -2.6) puts the
                // head at (-3.5, 1.8, -2.6).
                script.Head = Obj("Head", new Vector3(0, 1.8f, 0) + spots[i], enemy);
                script.headCollider = Add<BoxCollider>(script.Head);
                Add<Animator>(script.Head);
                Add<MeshRenderer>(script.Head);
                script.healthScript = Add<HealthScript>(enemy);
                // Health visuals render on the head, the same object that holds the head collider.
                script.healthScript.renderObject = script.Head;
                Add<Animation>(enemy);
                // The animation handler points back at this zombie's EnemyScript.
                Add<ZombieAnimationHandler>(enemy).enemy = script;
            }
        }

        /// <summary>
        /// The dialog starts inactive; its single button stays active inside it and messages the
        /// root.
        /// </summary>
        static GameObject TutorialDialog(GameObject root, string name, string handler)
        {
            GameObject dialog = Obj(name, root, null, false);
            Button(handler, dialog, root, handler);
            return dialog;
        }
    }
}
