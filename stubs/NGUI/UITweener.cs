// Stand-in for the NGUI UI toolkit: the base of tweens. Once enabled it waits delay seconds, then
// moves its value from start to end over duration seconds of game time, one step each frame, then
// disables itself and runs its onFinished calls.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float delay;
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    private float m_elapsed;

    /// <summary>Starts again from the beginning (the delay included).</summary>
    internal void Restart()
    {
        m_elapsed = 0f;
    }

    private void Update()
    {
        m_elapsed += Time.deltaTime;
        if (m_elapsed < delay)
        {
            return;
        }
        float factor = duration > 0f ? Mathf.Clamp01((m_elapsed - delay) / duration) : 1f;
        OnUpdate(factor);
        if (factor >= 1f)
        {
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
    }

    /// <summary>Sets the tweened value at this point of the tween (0 = start, 1 = end).</summary>
    protected abstract void OnUpdate(float factor);
}
