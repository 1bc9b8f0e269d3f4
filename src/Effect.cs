using UnityEngine;

/// <summary>
/// A lasting effect playing on an object (EffectMgr.StartBuff).
/// </summary>
public class Effect : MonoBehaviour
{
    public EffectMgr.EffectType Type;
}
