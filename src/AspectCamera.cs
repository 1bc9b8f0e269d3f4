using UnityEngine;

/// <summary>
/// The UI camera; SafeAreaRate is the screen's part outside a notch (1: all).
/// </summary>
public class AspectCamera : MonoBehaviour
{
    public static float SafeAreaRate = 1f;
}
