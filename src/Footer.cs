using UnityEngine;

/// <summary>
/// The menu bar at the bottom of the screen; its current index marks the page it shows as open.
/// </summary>
public class Footer : MonoBehaviour
{
    public int CurrentIndex { get; private set; }

    public void UpdateCurrentIndex(int index)
    {
        CurrentIndex = index;
    }
}
