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

    /// <summary>Slides a part of the view to x (local) in time seconds, then calls onComplete.</summary>
    public void MoveToScreenObj(GameObject obj, float x, float time, System.Action onComplete)
    {
        iTween.Stop(obj);
        iTween.MoveTo(obj, iTween.Hash("x", x, "islocal", true, "time", time));
        StartCoroutine(CallAfter(time, onComplete));
    }

    private System.Collections.IEnumerator CallAfter(float time, System.Action onComplete)
    {
        yield return new WaitForSeconds(time);
        onComplete.Call();
    }

    /// <summary>Sets the view's assets up once its parts are made: they are drawn from the next frame.</summary>
    public System.Collections.IEnumerator assetSetting()
    {
        yield return null;
    }
}
