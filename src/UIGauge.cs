using UnityEngine;

/// <summary>
/// A gauge: a bar filled from its start edge, from 0 (empty) to 1 (full).
/// </summary>
public class UIGauge : MonoBehaviour
{
    [SerializeField]
    UISprite _bar;

    [SerializeField]
    Transform _startEdge;

    public float Value
    {
        set { this._bar.fillAmount = value; }
    }

    /// <summary>The point at the gauge's start edge, where the bar starts filling.</summary>
    public Transform GetTransformGaugeStartEdge()
    {
        return this._startEdge;
    }
}
