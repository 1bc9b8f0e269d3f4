// Stand-in for the NGUI UI toolkit: helpers for building UI under a parent.
using UnityEngine;

public static class NGUITools
{
    /// <summary>A new empty object under parent, on the parent's layer.</summary>
    public static GameObject AddChild(GameObject parent)
    {
        var go = new GameObject("GameObject");
        if (parent != null)
        {
            go.transform.SetParent(parent.transform, false);
            go.layer = parent.layer;
        }
        return go;
    }

    /// <summary>A copy of prefab under parent, named as the prefab, at the parent's origin.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = parent != null
            ? UnityEngine.Object.Instantiate(prefab, parent.transform)
            : UnityEngine.Object.Instantiate(prefab);
        go.name = prefab.name;
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;
        if (parent != null)
        {
            go.layer = parent.layer;
        }
        return go;
    }
}
