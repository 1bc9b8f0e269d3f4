using System;
using UnityEngine;

/// <summary>
/// A dialog over the view: a frame of a size, a title, a text or a content object, and its buttons
/// (button 1 decides, button 2 cancels or closes). A button closes the dialog, then calls its handler.
/// </summary>
public class DialogBase : MonoBehaviour
{
    public enum Size
    {
        S,
        M,
        XL,
    }

    public enum ButtonLayout
    {
        CloseBtn,
        BlueBtn_CancelBtn,
    }

    private static readonly Vector2[] FrameSizes = { new Vector2(640, 360), new Vector2(900, 560), new Vector2(1280, 720) };

    [SerializeField]
    private UIWidget _frame;
    [SerializeField]
    private UILabel _titleLabel;
    [SerializeField]
    private GameObject _scrollView;
    [SerializeField]
    private UILabel _textLabel;
    [SerializeField]
    private GameObject _objRoot;
    [SerializeField]
    private UIButton _button1;
    [SerializeField]
    private UILabel _button1Label;
    [SerializeField]
    private UILabel _button2Label;

    public Action onPushButton1;
    public Action onPushButton2;
    public Se.TYPE ClickSe_Btn1 = Se.TYPE.SYS_BTN_DECIDE;

    public void SetSize(Size size)
    {
        _frame.width = (int)FrameSizes[(int)size].x;
        _frame.height = (int)FrameSizes[(int)size].y;
    }

    public void SetTitleLabel(string title)
    {
        _titleLabel.text = title;
    }

    public void SetText(string text, bool isScroll)
    {
        _textLabel.text = text;
        SetScrollViewActive(isScroll);
    }

    public void SetScrollViewActive(bool isActive)
    {
        _scrollView.SetActive(isActive);
    }

    public void SetButtonLayout(ButtonLayout layout)
    {
        _button1.gameObject.SetActive(layout == ButtonLayout.BlueBtn_CancelBtn);
        _button2Label.text = SystemText.Get(layout == ButtonLayout.CloseBtn ? "Common_0004" : "Common_0005");
    }

    /// <summary>The buttons' texts; null keeps a button's text.</summary>
    public void SetButtonText(string button1, string button2, string button3, string button4)
    {
        _button1Label.text = button1 ?? _button1Label.text;
        _button2Label.text = button2 ?? _button2Label.text;
    }

    /// <summary>Puts a content object in the dialog.</summary>
    public void SetObj(GameObject obj)
    {
        obj.transform.SetParent(_objRoot.transform, false);
    }

    public void Close()
    {
        Destroy(gameObject);
    }

    private void OnClickButton1()
    {
        GameMgr.GetIns().GetSoundMgr().PlaySe(ClickSe_Btn1);
        Close();
        onPushButton1.Call();
    }

    private void OnClickButton2()
    {
        GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_COMMON_BUTTON);
        Close();
        onPushButton2.Call();
    }
}
