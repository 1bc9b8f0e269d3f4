// Stand-in for the NGUI UI toolkit: a rectangle drawn on screen, with its colour (alpha included)
// and size in pixels, centred on its transform.
using UnityEngine;

public class UIWidget : UIRect
{
    [SerializeField]
    private Color m_color = Color.white;

    [SerializeField]
    private int m_width = 100;

    [SerializeField]
    private int m_height = 100;

    public Color color
    {
        get { return m_color; }
        set { m_color = value; }
    }

    public float alpha
    {
        get { return m_color.a; }
        set { m_color.a = value; }
    }

    public int width
    {
        get { return m_width; }
        set { m_width = value; }
    }

    public int height
    {
        get { return m_height; }
        set { m_height = value; }
    }

    /// <summary>What the text screen adds for a see-through widget, e.g. " alpha 0.5".</summary>
    internal string AlphaText()
    {
        return m_color.a < 1f ? " alpha " + m_color.a.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) : "";
    }
}
