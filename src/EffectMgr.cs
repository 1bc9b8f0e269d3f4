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
        Object.Destroy(effect, EFFECT_DURATION);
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
