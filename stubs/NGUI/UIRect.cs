// Stand-in for the NGUI UI toolkit: the base of widgets and panels. Its top and bottom anchors keep
// the rectangle's edges some pixels (absolute) from a target, and the rectangle midway between
// them. The one target the game gives is a plain object, a point, so relative (a place between a
// target's edges) has nothing to pick from.
using System;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    [Serializable]
    public class AnchorPoint
    {
        public Transform target;
        public float relative;
        public int absolute;
    }

    public AnchorPoint topAnchor = new AnchorPoint();
    public AnchorPoint bottomAnchor = new AnchorPoint();

    private void Update()
    {
        if (topAnchor.target == null || bottomAnchor.target == null)
        {
            return;
        }
        Vector3 p = transform.localPosition;
        p.y = (AnchorEdge(bottomAnchor) + AnchorEdge(topAnchor)) * 0.5f;
        transform.localPosition = p;
    }

    /// <summary>The anchor's edge, in this object's parent space.</summary>
    private float AnchorEdge(AnchorPoint anchor)
    {
        Vector3 point = anchor.target.position;
        Transform parent = transform.parent;
        float local = parent == null ? point.y : parent.InverseTransformPoint(point).y;
        return local + anchor.absolute;
    }
}
