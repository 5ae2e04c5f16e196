/*
 * Compile-time switches for showing the game tutorial and the store tutorial, and for playing
 * tweens.
 */
using UnityEngine;

public class DB {

	public const bool SHOW_GAME_TUTORIAL = true;

	public const bool SHOW_STORE_TUTORIAL = true;

	public const bool TWEEN_PLAY_ENABLED = true;
}
