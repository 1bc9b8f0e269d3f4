// Stand-in for the NGUI UI toolkit: a clickable button. A click (the toolkit's "OnClick" message)
// runs its onClick calls, only while the button is enabled.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    [SerializeField]
    private bool m_isEnabled = true;

    public bool isEnabled
    {
        get { return enabled && m_isEnabled; }
        set { m_isEnabled = value; }
    }

    private void OnClick()
    {
        if (isEnabled)
        {
            EventDelegate.Execute(onClick);
        }
    }

    internal override string ScreenText()
    {
        return isEnabled ? null : "disabled";
    }
}
