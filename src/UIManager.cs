/*
 * Keeps one view scene at a time under a single root object that survives scene loads and is
 * created on the first GetInstance call. ChangeViewScene runs the caller's OnChange, closes the
 * current view and destroys its root, then makes a fresh root and opens the scene's prefab from
 * Resources if one exists. Update forwards each frame to the open view's onMove. Loading and
 * touch-block covers, top bars, dialogs and the UI camera are made on demand.
 */
using System;
using UnityEngine;

/// <summary>
/// The view manager: one view scene at a time under the UI root. A view scene's view is the
/// prefab "UI/ViewScene/&lt;scene&gt;"; a scene whose view this client doesn't hold opens empty.
/// </summary>
public class UIManager : MonoBehaviour
{
    public enum ViewScene
    {
        None,
        AreaSelect,
        Battle,
        BuildDeckPurchasePage,
        ClassSelectionPage,
        MyPage,
        Prologue,
        Scenario,
        StorySelectPage,
        QuestResult,
        QuestSpecialResult,
    }

    public class ChangeViewSceneParam
    {
        public bool IsDestroy_CurrentView;
        public bool IsDestroy_AllDialog = true;
        public bool IsShow_CardIntroduction;
        public Action OnChange;
    }

    private static UIManager _instance;

    private GameObject _viewSceneRoot;
    private UIBase _currentView;

    public ViewScene CurrentViewScene { get; private set; }

    /// <summary>True on a screen as long as an iPhone X's (twice as wide as high or more).</summary>
    public static bool IsIphoneX
    {
        // The value is width over height; for example, 2436x1125 gives about 2.17 and so true,
        // while 1920x1080 gives 1.78 and so false. The float cast keeps the division from being
        // integer division.
        get { return (float)Screen.width / Screen.height >= 2f; }
    }

    public static UIManager GetInstance()
    {
        if (_instance == null)
        {
            var go = new GameObject("UIRoot");
            DontDestroyOnLoad(go);
            _instance = go.AddComponent<UIManager>();
        }
        return _instance;
    }

    public void ChangeViewScene(ViewScene scene, ChangeViewSceneParam param)
    {
        // OnChange runs before the old view closes, so it still sees that view and the old
        // CurrentViewScene.
        if (param != null && param.OnChange != null)
        {
            param.OnChange();
        }
        if (_currentView != null)
        {
            // The view is closed before its root is destroyed below.
            _currentView.Close();
            _currentView = null;
        }
        if (_viewSceneRoot != null)
        {
            // Destroy takes effect at the end of the frame, so the old root and the new one both
            // exist until then.
            Destroy(_viewSceneRoot);
        }

        Debug.Log("ViewScene " + scene);
        CurrentViewScene = scene;
        _viewSceneRoot = new GameObject(scene.ToString());
        _viewSceneRoot.transform.SetParent(transform, false);

        var view = Resources.Load<GameObject>("UI/ViewScene/" + scene);
        // With no prefab, the scene is an empty root and _currentView stays null, so Update calls
        // nothing.
        if (view != null)
        {
            _currentView = Instantiate(view, _viewSceneRoot.transform).GetComponent<UIBase>();
            // A prefab without a UIBase is shown, but it is never opened or moved.
            if (_currentView != null)
            {
                _currentView.Open();
            }
        }
    }

    private void Update()
    {
        if (_currentView != null)
        {
            _currentView.onMove();
        }
    }

    private const float FADE_IN_TIME = 0.3f;

    private GameObject _inSceneLoading;
    private GameObject _notTouch;

    public Footer _Footer;

    public void createInSceneLoading(bool isFade, bool isTips, bool isNotTouch, int depth)
    {
        SetCover(ref _inSceneLoading, "InSceneLoading", true);
    }

    public void closeInSceneLoading(bool isFade)
    {
        SetCover(ref _inSceneLoading, "InSceneLoading", false);
    }

    public void OpenNotTouch()
    {
        SetCover(ref _notTouch, "NotTouch", true);
    }

    public void offNotTouch()
    {
        SetCover(ref _notTouch, "NotTouch", false);
    }

    /// <summary>
    /// The cover is made under the root the first time it is asked for and reused after that, so
    /// showing it twice keeps one object, and hiding one never shown creates it hidden.
    /// </summary>
    private void SetCover(ref GameObject cover, string name, bool isShow)
    {
        if (cover == null)
        {
            cover = new GameObject(name);
            cover.transform.SetParent(transform, false);
        }
        cover.SetActive(isShow);
    }

    /// <summary>The view scene is ready: it fades in, then onFadeInEnd.</summary>
    public void OnReadyViewScene(bool isCloseInSceneLoading, Action onFadeInStart, Action onFadeInEnd)
    {
        if (isCloseInSceneLoading)
        {
            closeInSceneLoading(true);
        }
        onFadeInStart.Call();
        // onFadeInEnd runs FADE_IN_TIME (0.3 s) of scaled time later, from a coroutine on this
        // object.
        StartCoroutine(FadeIn(onFadeInEnd));
    }

    private System.Collections.IEnumerator FadeIn(Action onFadeInEnd)
    {
        yield return new WaitForSeconds(FADE_IN_TIME);
        onFadeInEnd.Call();
    }

    public TopBar CreateTopBar(GameObject parent, string title, ViewScene backScene, bool isBackButtonHidden, ChangeViewSceneParam param)
    {
        // Each call makes a new top bar from the UI/TopBar prefab under the given parent.
        TopBar topBar = Instantiate(Resources.Load<TopBar>("UI/TopBar"), parent.transform);
        topBar.Setup(title, backScene, isBackButtonHidden, param);
        return topBar;
    }

    /// <summary>Opens a dialog that its close button closes, and a tap on its background too when
    /// isCloseOnBgTap; the newest takes touches first.</summary>
    public DialogBase CreateDialogClose(bool isCloseOnBgTap = true)
    {
        DialogBase dialog = Instantiate(Resources.Load<DialogBase>("UI/Dialog/DialogBase"), transform);
        // Enabling the background button is what lets a tap outside the dialog close it.
        dialog.transform.Find("Bg").GetComponent<UIButton>().isEnabled = isCloseOnBgTap;
        // Each new dialog goes to index 0 among the root's children, ahead of older dialogs and
        // the view root.
        dialog.transform.SetAsFirstSibling();
        return dialog;
    }

    public DialogBase CreateConfirmationDialog(string text, string title)
    {
        DialogBase dialog = CreateDialogClose();
        dialog.SetTitleLabel(title);
        dialog.SetText(text, true);
        return dialog;
    }

    public DialogBase CreateRecommendCopyDialog(DeckData deck, Action onCopy, Action onCancel)
    {
        // Deck_0001 is used as a format string, with the deck name as {0}, and Deck_0002 gives the
        // title.
        DialogBase dialog = CreateConfirmationDialog(string.Format(SystemText.Get("Deck_0001"), deck.deck_name), SystemText.Get("Deck_0002"));
        dialog.SetButtonLayout(DialogBase.ButtonLayout.BlueBtn_CancelBtn);
        // onCopy is tied to button 1 and onCancel to button 2.
        dialog.onPushButton1 = onCopy;
        dialog.onPushButton2 = onCancel;
        return dialog;
    }

    /// <summary>Gives the UI atlas to the sprites under go that have none (inactive ones too if includeInactive).</summary>
    public void AttachAtlas(GameObject go, bool includeInactive)
    {
        var atlas = Resources.Load<UIAtlas>("UI/Atlas/UIAtlas");
        foreach (UISprite sprite in go.GetComponentsInChildren<UISprite>(includeInactive))
        {
            // Sprites that already have an atlas keep it.
            if (sprite.atlas == null)
            {
                sprite.atlas = atlas;
            }
        }
    }

    /// <summary>The UI camera, under the UI root.</summary>
    public Camera getCamera()
    {
        Camera camera = GetComponentInChildren<Camera>();
        // When there is no camera under the root, a child object with a new Camera is made; it is
        // not stored, but GetComponentInChildren finds it on the next call.
        return camera != null ? camera : NGUITools.AddChild(gameObject).AddComponent<Camera>();
    }
}
