// Stand-in for the NGUI UI toolkit: the toolkit's input, as the start feeds it. Tap clicks the
// active object of a name (the "OnClick" message, as the toolkit sends it); Scroll drags the
// active scroll view by a distance and turns the wheel the matching way for that frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class UICamera
{
    /// <summary>Clicks the first active object so named; false if there is none.</summary>
    public static bool Tap(string name)
    {
        List<GameObject> found = Engine.FindActive(name);
        if (found.Count == 0)
        {
            return false;
        }
        GameObject go = found[0];
        UIButton button = go.GetComponent<UIButton>();
        if (button != null && !button.isEnabled)
        {
            // A disabled button takes no touch: nothing on it hears the click.
            return true;
        }
        go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
        return true;
    }

    /// <summary>Drags the first active scroll view up by dy (down if negative); false if there is none.</summary>
    public static bool Scroll(float dy)
    {
        UIScrollView view = null;
        foreach (GameObject root in Engine.Roots())
        {
            foreach (UIScrollView candidate in root.GetComponentsInChildren<UIScrollView>(false))
            {
                if (candidate.isActiveAndEnabled)
                {
                    view = candidate;
                    break;
                }
            }
            if (view != null)
            {
                break;
            }
        }
        if (view == null)
        {
            return false;
        }
        view.MoveRelative(new Vector3(0f, dy, 0f));
        // The wheel turned down moves the content up, and up moves it down.
        Engine.SetScrollDelta(new Vector2(0f, -Math.Sign(dy)));
        return true;
    }
}
