// Stand-in for the NGUI UI toolkit: a widget drawing one named sprite of an atlas.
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

    internal override string ScreenText()
    {
        return string.IsNullOrEmpty(m_spriteName) ? null : m_spriteName + AlphaText();
    }
}
