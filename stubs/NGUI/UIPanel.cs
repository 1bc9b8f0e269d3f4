// Stand-in for the NGUI UI toolkit: the panel that draws the widgets under it, in its depth and
// sorting order, clipped to a region (baseClipRegion: centre x, y and size w, h) shifted by
// clipOffset.
using UnityEngine;

public class UIPanel : UIRect
{
    [SerializeField]
    private int m_depth;

    [SerializeField]
    private int m_sortingOrder;

    [SerializeField]
    private Vector2 m_clipOffset;

    [SerializeField]
    private Vector4 m_baseClipRegion;

    public int depth
    {
        get { return m_depth; }
        set { m_depth = value; }
    }

    public int sortingOrder
    {
        get { return m_sortingOrder; }
        set { m_sortingOrder = value; }
    }

    public Vector2 clipOffset
    {
        get { return m_clipOffset; }
        set { m_clipOffset = value; }
    }

    public Vector4 baseClipRegion
    {
        get { return m_baseClipRegion; }
        set { m_baseClipRegion = value; }
    }
}
