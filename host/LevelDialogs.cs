/*
 * Wires up the new-unit dialog that Level has already made, and builds the level-up dialog under
 * the HUD.
 */
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        // The new-unit and level-up dialogs.
        static void LevelDialogs(GameObject level, GameObject player, GameObject hud, GameObject prefabs)
        {
            // Found by name, so Level must have created NewUnitDialogue and btn_zoom before this
            // runs.
            GameObject newUnit = FindAny("NewUnitDialogue");
            NewUnitsScript units = Add<NewUnitsScript>(newUnit);
            units.newUnitName = Text("NewUnitName", newUnit);
            units.leftArrow = Obj("LeftArrow", newUnit, null, false);
            units.rightArrow = Obj("RightArrow", newUnit, null, false);
            Button("onYes", newUnit, newUnit, "onYes");
            hud.GetComponent<HudScript>().ZoomButton = FindAny("btn_zoom");

            GameObject levelUp = Obj("LevelUpDialog", hud, null, false);
            // The tween's two positions are the origin and a point 500 units below it.
            Add<AnimateTweenUsingPositionArray>(levelUp).positionTarget = new[] { Vector3.zero, new Vector3(0, -500, 0) };
            Add<LevelUpScript>(levelUp);
            Button("OnYes", levelUp, levelUp, "OnYes");
        }
    }
}
