/*
 * Holds the scale and positions for class characters in battle: both sides share the scale, the
 * player sits 20 units below centre and the enemy 20 above.
 */
using UnityEngine;

/// <summary>Values the whole game shares.</summary>
public static class Global
{
    public static readonly Vector3 CLASS_BATTLE_SCALE = new Vector3(80f, 80f, 80f);
    public static readonly Vector3 CLASS_BATTLE_POSITION_PLAYER = new Vector3(0f, -20f, 0f);
    public static readonly Vector3 CLASS_BATTLE_POSITION_ENEMY = new Vector3(0f, 20f, 0f);
}
