/*
 * Hooks the HUD buttons to their handlers and builds each power they fire: the grenade flash,
 * pooled mines, the laser missile, the air strike, the barricade and the shield. It also sets the
 * player's movement limit and the guns' bobbing. It looks up objects that Level created by name,
 * so it must run after Level has made them.
 */
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        // The HUD's action buttons and the powers they fire.
        static void LevelHud(GameObject level, GameObject player, GameObject hud, GameObject prefabs)
        {
            // Both components must already be on these objects; Level adds them before calling
            // this.
            HudScript hudScript = hud.GetComponent<HudScript>();
            PlayerScript playerScript = player.GetComponent<PlayerScript>();
            Buttons(hudScript.hudItems, hud, "onBackPause", "OnAirStrikePressed", "OnInvulPressed", "OnMinesPressed",
                "OnLaserMissilePressed", "OnPowerUpBtnPressed", "onCrouch", "moveLeft", "moveRight", "onMoveButtonUp",
                "showStore", "toBuyEnergy", "OnAddRocket");
            // The pause answers sit under the pause panel, which Level creates inactive.
            Buttons(hudScript.pausePanel, hud, "onPauseYes", "onPauseNo");

            // Grenade: a flash over the screen that fades out.
            GameObject flash = Obj("GernadeFlash", hud, null, false);
            Add<Fading>(flash);
            // GernadeBlast's fading slot takes the flash's MeshRenderer, not its Fading component.
            Add<GernadeBlast>(Obj("GernadeBlast", hud)).fading = Add<MeshRenderer>(flash);

            // Mines: a pooled prefab laid in rings around the player.
            MineItemScript mine = Add<MineItemScript>(Obj("Mine", prefabs));
            Add<MeshRenderer>(mine.gameObject);
            // A trigger collider, so a mine senses what enters it without blocking it.
            Add<BoxCollider>(mine.gameObject).isTrigger = true;
            PowerMineScript mines = Add<PowerMineScript>(Obj("PowerMines", level));
            mines.minePrefab = mine;
            mines.player = player;

            PowerLaserMissile laser = Add<PowerLaserMissile>(Obj("PowerLaserMissile", player));
            // LaserMissile and MissilePosition are made by Level. FindAny would return null
            // without them, and GetComponent and transform would then throw.
            laser.misslesPrefab = FindAny("LaserMissile").GetComponent<LaserMissile>();
            laser.missileTransform = FindAny("MissilePosition").transform;

            AirStrikeScript airstrike = Add<AirStrikeScript>(Obj("AirStrike", level));
            airstrike.player = player;
            // The jet waits, inactive, 30 units up and 200 ahead of the air strike's origin.
            airstrike.jet = Obj("Jet", new Vector3(0, 30, 200), airstrike.gameObject, null, false);
            airstrike.bombPrefab = Add<AirStrikeBomb>(Obj("AirStrikeBomb", prefabs));
            Add<MeshRenderer>(airstrike.bombPrefab.gameObject);

            // Crouching puts the barricade ahead of the player between it and the enemies.
            BarricadeScript barricade = Add<BarricadeScript>(Obj("Barricade", new Vector3(0, 0, -9), level));
            // Five pieces, BarricadePiece1 to BarricadePiece5, each kinematic so physics does not
            // move them.
            barricade.pieces = new BarricadePiece[5];
            for (int i = 0; i < barricade.pieces.Length; i++)
            {
                GameObject piece = Obj("BarricadePiece" + (i + 1), barricade.gameObject);
                Add<Rigidbody>(piece).isKinematic = true;
                barricade.pieces[i] = Add<BarricadePiece>(piece);
            }
            playerScript.Barricade = barricade;

            playerScript.shield = Obj("Shield", player);
            // A scale of zero keeps the shield invisible while it sits on the player.
            playerScript.shield.transform.localScale = Vector3.zero;
            playerScript.movementLimit = 2f;
            BobbingScript bob = Add<BobbingScript>(playerScript.guns);
            bob.height = 0.1f;
            bob.speed = 2f;
        }
    }
}
