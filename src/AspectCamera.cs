using UnityEngine;

/// <summary>
/// The UI camera fitted to the screen's shape. SafeAreaRate is the part of the screen outside a
/// notch (1: the whole screen).
/// </summary>
public class AspectCamera : MonoBehaviour
{
    public static float SafeAreaRate = 1f;
}
