using System;
using UnityEngine;

/// <summary>
/// Makes and runs the game's effects.
/// </summary>
public class EffectMgr
{
    public enum EffectType
    {
        CMN_MAP_CHAPTER_1,
        CMN_MAP_PLAYERICON,
        CMN_RESULT_GAUGE_1,
        CMN_TUTORIAL_TAP_1,
        CMN_MAP_CLEAR_1,
    }

    /// <summary>Starts a lasting effect on the target (an object named after its type under it), unless it already plays there.</summary>
    public Effect StartBuff(EffectType type, GameObject target)
    {
        Effect effect = FindBuff(type, target);
        if (effect == null)
        {
            var go = new GameObject(type.ToString());
            go.transform.SetParent(target.transform, false);
            effect = go.AddComponent<Effect>();
            effect.Type = type;
        }
        return effect;
    }

    public void StopBuff(EffectType type, GameObject target)
    {
        Effect effect = FindBuff(type, target);
        if (effect != null)
        {
            UnityEngine.Object.Destroy(effect.gameObject);
        }
    }

    private static Effect FindBuff(EffectType type, GameObject target)
    {
        return Array.Find(target.GetComponentsInChildren<Effect>(true), e => e.Type == type && e.transform.parent == target.transform);
    }

    /// <summary>Plays a one-shot effect at a screen position (logged).</summary>
    public void Start(EffectType type, float x, float y)
    {
        Debug.Log("effect " + type + " at " + x + ", " + y);
    }

    /// <summary>Gets a group of common effects ready, then calls onLoaded; no effect is drawn here, so there is no data to load.</summary>
    public void InitCommonEffect(string path, bool isBattle, bool isPreload, bool isAsync, Action onLoaded)
    {
        onLoaded.Call();
    }

    /// <summary>Lets go of the effects made from the latest common effect data; none is held here.</summary>
    public void DisposeLatestMadeEffects()
    {
    }

    // Time a one-shot effect plays before it goes.
    const float EFFECT_DURATION = 1f;

    /// <summary>Plays the effect once at the world position, under the parent if one is given.</summary>
    public void Start(EffectType type, Vector3 position, Transform parent)
    {
        GameObject effect = new GameObject(type.ToString());
        effect.transform.SetParent(parent, false);
        effect.transform.position = position;
        effect.AddComponent<ParticleSystem>().Play();
        UnityEngine.Object.Destroy(effect, EFFECT_DURATION);
    }

    /// <summary>Sets the particle shaders of the object's effects for the UI; no shader is drawn here, so only onFinish runs.</summary>
    public void SetUIParticleShader(GameObject obj, System.Action onFinish, bool isUi, bool isMask)
    {
        if (onFinish != null)
        {
            onFinish();
        }
    }

    /// <summary>Sets the particle shaders of the object's effects; no shader is drawn here.</summary>
    public void SetParticleShader(GameObject obj)
    {
    }
}
