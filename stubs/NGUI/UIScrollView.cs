// Stand-in for the NGUI UI toolkit: a dragged list. Moving it moves its transform and shifts its
// panel's clipOffset the other way, so the clipped window stays put on screen while the content
// slides. ResetPosition brings it back to where it first was (where its view placed it).
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    private Vector3 m_startPosition;
    private bool m_hasStart;

    private void Awake()
    {
        RememberStart();
    }

    private void RememberStart()
    {
        if (!m_hasStart)
        {
            m_startPosition = transform.localPosition;
            m_hasStart = true;
        }
    }

    public void ResetPosition()
    {
        RememberStart();
        MoveRelative(m_startPosition - transform.localPosition);
    }

    /// <summary>Slides the content by this much (local space), as a drag does.</summary>
    internal void MoveRelative(Vector3 relative)
    {
        transform.localPosition = transform.localPosition + relative;
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null)
        {
            panel.clipOffset = panel.clipOffset - new Vector2(relative.x, relative.y);
        }
    }
}
