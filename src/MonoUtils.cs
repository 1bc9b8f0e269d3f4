using UnityEngine;

/// <summary>
/// Small helpers on objects and transforms.
/// </summary>
public static class MonoUtils
{
    public static void SetActive(Component component, bool isActive)
    {
        component.gameObject.SetActive(isActive);
    }

    /// <summary>Puts the transform at its parent's origin, unturned and unscaled.</summary>
    public static void Reset(Transform transform)
    {
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
        transform.localScale = Vector3.one;
    }
}
