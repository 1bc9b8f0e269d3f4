// Stand-in for the NGUI UI toolkit: an on/off switch. Changing its value (by a click or by code)
// runs its onChange calls, with UIToggle.current set to it meanwhile.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
    /// <summary>The toggle whose onChange calls are running.</summary>
    public static UIToggle current;

    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField]
    private bool m_value;

    public bool value
    {
        get { return m_value; }
        set { Set(value); }
    }

    public void Set(bool state)
    {
        if (m_value == state)
        {
            return;
        }
        m_value = state;
        UIToggle previous = current;
        current = this;
        try
        {
            EventDelegate.Execute(onChange);
        }
        finally
        {
            current = previous;
        }
    }

    private void OnClick()
    {
        if (enabled)
        {
            Set(!m_value);
        }
    }

    internal override string ScreenText()
    {
        return m_value ? "on" : "off";
    }
}
