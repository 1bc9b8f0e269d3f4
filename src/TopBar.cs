/*
 * Sets a view's title and where its back button leads. Setup stores the scene and parameter that
 * OnClickBack later passes to UIManager after playing the decide sound. Hiding the button
 * deactivates its object, while SetBackButtonEnable only disables it in place.
 */
using UnityEngine;

/// <summary>
/// The bar at the top of a view: its title and back button.
/// </summary>
public class TopBar : MonoBehaviour
{
    [SerializeField]
    private UILabel _titleLabel;
    [SerializeField]
    private UIButton _backButton;

    private UIManager.ViewScene _backScene;
    private UIManager.ChangeViewSceneParam _backParam;

    public void Setup(string title, UIManager.ViewScene backScene, bool isBackButtonHidden, UIManager.ChangeViewSceneParam param)
    {
        _titleLabel.text = title;
        _backScene = backScene;
        _backParam = param;
        _backButton.gameObject.SetActive(!isBackButtonHidden);
    }

    public void SetBackButtonEnable(bool isEnable)
    {
        _backButton.isEnabled = isEnable;
    }

    private void OnClickBack()
    {
        GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);
        UIManager.GetInstance().ChangeViewScene(_backScene, _backParam);
    }
}
