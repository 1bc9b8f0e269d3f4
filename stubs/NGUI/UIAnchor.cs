// Stand-in for the NGUI UI toolkit: keeps an object at its place shifted by pixelOffset. It runs
// once on its next frame, then disables itself; enabling it again applies a changed offset.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
    public Vector2 pixelOffset = Vector2.zero;

    private Vector3 m_basePosition;
    private bool m_hasBase;

    private void Update()
    {
        if (!m_hasBase)
        {
            m_basePosition = transform.localPosition;
            m_hasBase = true;
        }
        transform.localPosition = m_basePosition + new Vector3(pixelOffset.x, pixelOffset.y, 0f);
        enabled = false;
    }
}
