/*
 * Builds the menu scene and the loading scene. The main menu, top bar and store hang under one UI
 * camera object, and the top bar links menu, store and cash panel; the helicopter intro gets the
 * environment camera, menu and top bar it moves between.
 */
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        // Menus: the helicopter intro (its rotor spinning), then the main menu with the top bar and its pulsing Play over
        // the slowly turning environment camera; the store and the cash/coin panel.
        static void Menus()
        {
            // Starts inactive; RotateCamera turns this same transform at speed 5.
            GameObject envCamera = Obj("EnvCamera", null, null, false);
            RotateCamera turn = Add<RotateCamera>(envCamera);
            turn.environmentCamera = envCamera.transform;
            turn.cameraRotSpeed = 5f;
            GameObject ui = Obj("UICamera");
            GameObject mainMenu = Obj("MainMenu", ui, Constants.T_MENU, false);
            MainMenu menu = Add<MainMenu>(mainMenu);
            menu.rateUs = InAppRateUs(mainMenu);
            // Play sends OnPlayButtonPressed to the MainMenu script, while the scale pulse sits on
            // the button itself.
            ScaleAnimation pulse = Add<ScaleAnimation>(Button("Play", mainMenu, mainMenu, "OnPlayButtonPressed"));
            pulse.intensity = 0.2f;
            pulse.limit = 0.1f;
            Obj("LevelSelect", ui, null, false);

            GameObject topBarObject = Obj("TopBar", ui, null, false);
            TopBarScript topBar = Add<TopBarScript>(topBarObject);
            topBar.MainMenu = mainMenu;
            topBar.UICamera = ui;
            topBar.txtCash = Text("txtCash", topBarObject);
            topBar.txtCoins = Text("txtCoins", topBarObject);
            topBar.txtEnergy = Text("txtEnergy", topBarObject);
            topBar.btnBack = Obj("btnBack", topBarObject, null, false);
            // Kept null in the menu, unlike LevelStore, which sets it to the level's fail/complete
            // panel; without this Fill would give it a placeholder.
            LeaveEmpty(topBar, "levelComplete");
            // The store button sits in the main menu but messages the TopBarScript.
            Button("btnStore", mainMenu, topBarObject, "OnStorePressed");
            topBar.CashCoinsPanel = CashCoinPanel(ui, topBar);
            // Passing the menu marks this store as opened from the main menu.
            topBar.storeScript = Store(ui, topBar, menu);
            topBar.Store = topBar.storeScript.gameObject;
            Add<EnergyHandler>(Obj("EnergyHandler"));

            GameObject heli = Obj("Heli");
            MoveHeli moveHeli = Add<MoveHeli>(heli);
            Add<RotateX>(Obj("Rotor", heli)).speed = 800f;
            moveHeli.cam = Obj("HeliCamera", heli);
            // The helicopter's two points mirror each other at x -60 and 60, height 40.
            moveHeli.Points = new[] { Obj("Point1", new Vector3(-60, 40, 0)).transform, Obj("Point2", new Vector3(60, 40, 0)).transform };
            moveHeli.tutorialSpawnPoint = Obj("TutorialSpawnPoint", new Vector3(0, 40, -60)).transform;
            moveHeli.ReachPoint = Obj("ReachPoint", new Vector3(0, 10, 0));
            moveHeli.EnvCamera = envCamera;
            moveHeli.MainMenu = mainMenu;
            moveHeli.topBar = topBarObject;
            // Skip lives under the UI and sends onComplete to MoveHeli on the helicopter.
            moveHeli.SkipButton = Button("Skip", ui, heli, "onComplete");
        }

        // LoadingScene: the loading bar and percent on the way into the selected level.
        static void Loading()
        {
            GameObject loading = Obj("Loading");
            SwitchScreenScript screen = Add<SwitchScreenScript>(loading);
            screen.LoadingText = Text("txtLoading", loading);
            // The welcome text and both info texts start hidden; only the loading text shows.
            screen.WellComeText = Text("WellComeText", loading, false);
            screen.infoText = new[] { Obj("InfoText1", loading, null, false), Obj("InfoText2", loading, null, false) };
        }
    }
}
