using System;
using UnityEngine;

/// <summary>
/// A dialog: a window of a size with a title, a text or the content handed to it and a row of
/// buttons: a close button, or a blue button and a cancel button, each closing the dialog before
/// its handler (onPushButton1, onPushButton2) runs.
/// </summary>
public class DialogBase : MonoBehaviour
{
    public enum Size
    {
        M,
        S,
        XL,
    }

    public enum ButtonLayout
    {
        CloseBtn,
        BlueBtn_CancelBtn,
    }

    // Window width and height for each Size.
    static readonly Vector2[] SIZES = { new Vector2(900f, 600f), new Vector2(640f, 360f), new Vector2(1280f, 720f) };

    [SerializeField]
    UISprite _window;

    [SerializeField]
    UILabel _titleLabel;

    [SerializeField]
    Transform _objRoot;

    [SerializeField]
    GameObject _closeBtn;

    [SerializeField]
    UILabel _textLabel;

    [SerializeField]
    UILabel _btn1Label;

    [SerializeField]
    UILabel _btn2Label;

    public Action onPushButton1;

    public Action onPushButton2;

    public Se.TYPE ClickSe_Btn1 = Se.TYPE.SYS_BTN_DECIDE;

    public void SetSize(Size size)
    {
        this._window.width = (int)SIZES[(int)size].x;
        this._window.height = (int)SIZES[(int)size].y;
    }

    public void SetTitleLabel(string title)
    {
        this._titleLabel.text = title;
    }

    public void SetText(string text, bool isScroll)
    {
        this._textLabel.text = text;
        this.SetScrollViewActive(isScroll);
    }

    /// <summary>Shows or hides the text's scroll view.</summary>
    public void SetScrollViewActive(bool isActive)
    {
        this._textLabel.transform.parent.gameObject.SetActive(isActive);
    }

    public void SetButtonLayout(ButtonLayout layout)
    {
        this._closeBtn.SetActive(layout == ButtonLayout.CloseBtn);
        this._btn1Label.transform.parent.gameObject.SetActive(layout == ButtonLayout.BlueBtn_CancelBtn);
        this._btn2Label.transform.parent.gameObject.SetActive(layout == ButtonLayout.BlueBtn_CancelBtn);
    }

    /// <summary>The buttons' texts; null keeps a button's text.</summary>
    public void SetButtonText(string btn1, string btn2, string btn3, string btn4)
    {
        this._btn1Label.text = btn1 ?? this._btn1Label.text;
        this._btn2Label.text = btn2 ?? this._btn2Label.text;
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

    void OnClickBtn1()
    {
        GameMgr.GetIns().GetSoundMgr().PlaySe(this.ClickSe_Btn1);
        this.Close();
        this.onPushButton1.Call();
    }

    void OnClickBtn2()
    {
        GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_COMMON_BUTTON);
        this.Close();
        this.onPushButton2.Call();
    }
}
