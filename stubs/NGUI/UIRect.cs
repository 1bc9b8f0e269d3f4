// Stand-in for the NGUI UI toolkit: the base of widgets and panels. Its top and bottom anchors keep
// the rectangle's edges at a distance from a target: a point between the target's bottom and top
// edges (relative, 0 = bottom, 1 = top) plus some pixels (absolute). A target with a widget has
// that widget's height, centred on it; any other target is a point.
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
        if (topAnchor == null || bottomAnchor == null || topAnchor.target == null || bottomAnchor.target == null)
        {
            return;
        }
        SetVerticalEdges(AnchorEdge(bottomAnchor), AnchorEdge(topAnchor));
    }

    /// <summary>The anchor's edge, in this object's parent space.</summary>
    private float AnchorEdge(AnchorPoint anchor)
    {
        Transform target = anchor.target;
        Vector3 centre = target.position;
        UIWidget widget = target.GetComponent<UIWidget>();
        float half = widget != null ? widget.height * 0.5f * target.lossyScale.y : 0f;
        float world = centre.y - half + 2f * half * anchor.relative;
        Transform parent = transform.parent;
        float local = parent == null ? world : parent.InverseTransformPoint(new Vector3(centre.x, world, centre.z)).y;
        return local + anchor.absolute;
    }

    /// <summary>Places the rectangle between these edges (parent space).</summary>
    internal virtual void SetVerticalEdges(float bottom, float top)
    {
        Vector3 p = transform.localPosition;
        p.y = (bottom + top) * 0.5f;
        transform.localPosition = p;
    }
}
