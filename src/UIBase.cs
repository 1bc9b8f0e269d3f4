using UnityEngine;

/// <summary>
/// A view scene's root behaviour. UIManager opens it (onFirstStart the first time, then onOpen),
/// calls onMove each frame while it is the current view, and closes it (onClose) when the view
/// scene changes.
/// </summary>
public class UIBase : MonoBehaviour
{
    private bool _isStarted;

    public void Open()
    {
        if (!_isStarted)
        {
            _isStarted = true;
            onFirstStart();
        }
        onOpen();
    }

    public void Close()
    {
        onClose();
    }

    public virtual void onFirstStart()
    {
    }

    protected virtual void onOpen()
    {
    }

    public virtual void onMove()
    {
    }

    protected virtual void onClose()
    {
    }
}
