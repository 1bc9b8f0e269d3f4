// Stand-in for the NGUI UI toolkit: a widget drawing a whole texture.
using UnityEngine;

public class UITexture : UIWidget
{
    [SerializeField]
    private Texture m_texture;

    [SerializeField]
    private Material m_material;

    public Texture mainTexture
    {
        get { return m_texture; }
        set { m_texture = value; }
    }

    public Material material
    {
        get { return m_material; }
        set { m_material = value; }
    }

    internal override string ScreenText()
    {
        return m_texture == null ? null : m_texture.name + AlphaText();
    }
}
