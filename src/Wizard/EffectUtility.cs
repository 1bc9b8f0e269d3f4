using UnityEngine;

namespace Wizard
{
    /// <summary>
    /// Makes effects.
    /// </summary>
    public static class EffectUtility
    {
        /// <summary>Makes a 2D effect (its view, or an empty object named after it) under the parent, hidden until shown.</summary>
        public static GameObject CreateEffect2D(Effect2dCreateParam param)
        {
            string path = Cute.Toolbox.ResourcesManager.GetAssetTypePath(param.EffectName, Cute.ResourcesManager.AssetLoadPathType.Effect2D);
            var view = Resources.Load<GameObject>(path);
            GameObject effect = view != null ? Object.Instantiate(view) : new GameObject(param.EffectName);
            effect.name = param.EffectName;
            effect.transform.SetParent(param.Parent.transform, false);
            effect.SetActive(false);
            if (param.UnloadAssetList != null)
            {
                param.UnloadAssetList.Add(path);
            }
            param.MaterialSetEndCallback.Call();
            return effect;
        }
    }
}
