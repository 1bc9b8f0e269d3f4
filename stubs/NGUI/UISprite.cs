// Stand-in for the NGUI UI toolkit: a widget drawing one named sprite of an atlas, filled up to
// fillAmount (0 to 1). The text screen shows the sprite's name, how far it is filled when not full,
// and the atlas it draws from when it has one.
using System.Globalization;
using UnityEngine;

public class UISprite : UIWidget
{
    [SerializeField]
    private UIAtlas m_atlas;

    [SerializeField]
    private string m_spriteName;

    public UIAtlas atlas
    {
        get { return m_atlas; }
        set { m_atlas = value; }
    }

    public string spriteName
    {
        get { return m_spriteName; }
        set { m_spriteName = value; }
    }

    [SerializeField]
    private float m_fillAmount = 1f;

    public float fillAmount
    {
        get { return m_fillAmount; }
        set { m_fillAmount = Mathf.Clamp01(value); }
    }

    internal override string ScreenText()
    {
        if (string.IsNullOrEmpty(m_spriteName))
        {
            return null;
        }
        string fill = m_fillAmount < 1f ? " fill " + m_fillAmount.ToString("0.##", CultureInfo.InvariantCulture) : "";
        return m_spriteName + fill + (m_atlas != null ? " atlas " + m_atlas.name : "") + AlphaText();
    }
}
