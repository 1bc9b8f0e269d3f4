// Stand-in for the NGUI UI toolkit: a widget showing a line of text.
using UnityEngine;

public class UILabel : UIWidget
{
    [SerializeField]
    private string m_text = "";

    public string text
    {
        get { return m_text; }
        set { m_text = value ?? ""; }
    }

    internal override string ScreenText()
    {
        return "\"" + m_text.Replace("\n", "\\n") + "\"" + AlphaText();
    }
}
