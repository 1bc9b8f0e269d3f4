// Stand-in for the NGUI UI toolkit: an on/off switch. Changing its value (by a click or by code)
// runs its onChange calls.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField]
    private bool m_value;

    public bool value
    {
        get { return m_value; }
    }

    public void Set(bool state)
    {
        if (m_value == state)
        {
            return;
        }
        m_value = state;
        EventDelegate.Execute(onChange);
    }

    private void OnClick()
    {
        Set(!m_value);
    }

    internal override string ScreenText()
    {
        return m_value ? "on" : "off";
    }
}
