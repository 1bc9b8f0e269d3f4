/*
 * Caches prefabs loaded from Resources by path so each loads once, and copies one under a parent
 * through NGUITools. Load must come before Get, which throws for a path that was never loaded, and
 * a path with no asset is cached as null.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>Keeps views loaded by path and makes copies of them.</summary>
public class PrefabMgr
{
    private readonly Dictionary<string, GameObject> _prefabs = new Dictionary<string, GameObject>();

    public void Load(string path)
    {
        if (!_prefabs.ContainsKey(path))
        {
            _prefabs[path] = Resources.Load<GameObject>(path);
        }
    }

    public GameObject Get(string path)
    {
        return _prefabs[path];
    }

    public GameObject CloneObjectToParent(GameObject prefab, GameObject parent)
    {
        return NGUITools.AddChild(parent, prefab);
    }
}
