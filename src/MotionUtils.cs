using UnityEngine;

public static class MotionUtils
{
    /// <summary>Puts the object and everything under it on the layer.</summary>
    public static void SetLayerAll(GameObject obj, int layer)
    {
        foreach (Transform t in obj.GetComponentsInChildren<Transform>(true))
        {
            t.gameObject.layer = layer;
        }
    }
}
