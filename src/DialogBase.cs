using UnityEngine;

/// <summary>
/// A dialog: a window of a size with a title, the content handed to it and a row of buttons. It
/// closes itself from its close button.
/// </summary>
public class DialogBase : MonoBehaviour
{
    public enum Size
    {
        M,
    }

    public enum ButtonLayout
    {
        CloseBtn,
    }

    // Window width and height for each Size.
    static readonly Vector2[] SIZES = { new Vector2(900f, 600f) };

    [SerializeField]
    UISprite _window;

    [SerializeField]
    UILabel _titleLabel;

    [SerializeField]
    Transform _objRoot;

    [SerializeField]
    GameObject _closeBtn;

    public void SetSize(Size size)
    {
        this._window.width = (int)SIZES[(int)size].x;
        this._window.height = (int)SIZES[(int)size].y;
    }

    public void SetTitleLabel(string title)
    {
        this._titleLabel.text = title;
    }

    public void SetButtonLayout(ButtonLayout layout)
    {
        this._closeBtn.SetActive(layout == ButtonLayout.CloseBtn);
    }

    /// <summary>Puts the content into the window and shows it.</summary>
    public void SetObj(GameObject obj)
    {
        obj.transform.SetParent(this._objRoot, false);
        obj.SetActive(true);
    }

    public void Close()
    {
        Destroy(this.gameObject);
    }
}
