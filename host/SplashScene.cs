/*
 * Builds the splash scene: a GameState with its loading text, and single objects for in-app
 * purchases, ads, push service, music, environment loading and frame rate.
 */
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        // SplashScene: the loading percent, and the objects that live across every scene load.
        static void Splash()
        {
            GameObject gameState = Obj("GameState");
            Add<GameState>(gameState).LoadingText = Text("LoadingText", gameState);
            Add<InAppHandler>(Obj("InAppHandler")).receiptUrl = VerifyServer.Url;
            Add<UpsightAdmanager>(Obj("UpsightAdmanager"));
            Add<FuelPushServiceHandler>(Obj("FuelPushServiceHandler", null, "FuelServiceManager"));
            Add<AudioSource>(Obj("BgMusic")).loop = true;
            // FindAny prefers an active BgMusic, so the script may land on an existing object
            // rather than the one just made.
            Add<BgMusic>(Scenes.FindAny("BgMusic"));
            Add<EnvironmentLoader>(Obj("EnvironmentLoader"));
            Add<FPSDisplay>(Obj("FPSDisplay"));
        }
    }
}
