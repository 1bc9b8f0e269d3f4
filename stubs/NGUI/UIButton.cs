// Stand-in for the NGUI UI toolkit: a clickable button. A click (the toolkit's "OnClick" message)
// runs its onClick calls; UICamera sends none to a disabled button.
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
        EventDelegate.Execute(onClick);
    }

    internal override string ScreenText()
    {
        return isEnabled ? null : "disabled";
    }
}
