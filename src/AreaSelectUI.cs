/*
 * Drives the story chapter-select view. Setup fetches story, AI and deck data for the section,
 * loads textures, effects and sounds, builds one list button per open chapter and zooms the
 * _BG.GetBGRoot() object onto the selected chapter's map icon. onMove does no real work until
 * Setup and the fade-in finish, then runs either the chapter-unlock state machine or the intro
 * zoom, list scrolling and map following. Tapping the selected chapter leads through optional
 * sub-chapter and summary dialogs to deck selection or a default deck, then to a story-start
 * request or tutorial scene change. Static fields carry the chosen section, chapter, deck and
 * emotions between scenes.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using System;
using Cute;
using zenvalor;

public class AreaSelectUI : UIBase
{
    //シーンに登場するBGのスケール
    public static readonly Vector3 BG_SCALE_ZOOMOUT = new Vector3(0.28f, 0.28f, 0.28f);
    //シーンに登場するBGの初期位置
    public static readonly Vector3 BG_POS_ZOOMOUT = new Vector3(-70, -430, 0);
	/// <summary>
	/// Added to the y target in UpdateBGStartMove and mapMoveTarget, and also used as the y of the
	/// first chapter button in SetupChapterList, so changing it shifts both the map framing and the
	/// button layout.
	/// </summary>
	public const float BG_POS_ZOOMIN_OFFSET_Y = -400f;
    /// <summary>
    /// Target scale of the intro zoom, also set directly by SetupUnlockChapter. Its x and y
    /// multiply the negated icon position in the map targets, so at this scale the selected icon
    /// ends at x 0 and y BG_POS_ZOOMIN_OFFSET_Y in the parent's space: an icon at (100, 200) gives
    /// a target of (-60, -520).
    /// </summary>
    public static readonly Vector3 BG_SCALE_ZOOMIN = new Vector3(0.6f, 0.6f, 0.6f);
    [SerializeField]
    private iTween.EaseType BG_ZOOMIN_EASETYPE = iTween.EaseType.easeInOutCubic;
	/// <summary>
	/// Cue sheet loaded in LoadAndSetupResourcesAsync and released by the same name in onClose.
	/// </summary>
	public static readonly string CUESHEETNAME_MAP = "se_st_map";

    /// <summary>
    /// Holds the two clear-label effect paths. The same list object is passed to both created
    /// effects as UnloadAssetList and is removed as one asset group by
    /// UnloadUnlockChapterResources, which then empties it.
    /// </summary>
    private List< string> _loadEffectResources = new List<string>( );
    
    // 章クリアミニポップアップ開始位置
    private const float CHAPTERLISTROOT_X_OUT = 800f;

    // 章クリアミニポップアップ終了位置
    private const float CHAPTERLISTROOT_X_IN = -25f;

    // マップ開始時のアニメーション
    private MAPMOVE_STATE mapFirstAnimeMoveScene = 0;  //< マップ開始時のアニメーション(状態)
    private float mapFirstAnimeTimer = 0;              //< マップ開始時のアニメーション(経過時間)
    private const float MAPMOVE_TIMER_IDLE   = 1.0f;   //< マップ開始時のアニメーション(idle移行期間)
    private const float MAPMOVE_TIMER_ZOOMIN = 1.0f;   //< マップ開始時のアニメーション(zoomin移行期間)
    private const float MAPMOVE_TIMER_TOEND  = 1.0f;   //< マップ開始時のアニメーション(toend移行期間)

    // 新マップ開放演出
    private CHAPTERUNLOCK_STATE StateChapterUnlock = CHAPTERUNLOCK_STATE.STATE_NULL;

    private const float CLEAR_EFFECT_WAIT_SEC = 1.1f;      //< 新マップ開放演出(マップエフェクト再生まで待機時間)
    private const float CLEAR_LABEL_DELAY_SEC = 0.4f;    //< 新マップ開放演出(クリアラベル表示までの時間) 
    private const float NEWCHAPTER_FOCUS_SEC = 1f;    //< 新マップ開放演出(新マップフォーカス完了まで) 
    /// <summary>
    /// Countdown shared by all three unlock states: each Enter handler loads it, each Update
    /// subtracts Time.deltaTime, and a value below zero moves the sequence on.
    /// </summary>
    private float NewAreaTimer = 0f;
    /// <summary>
    /// Compared with the falling NewAreaTimer in the focus state: with no transition extra data the
    /// timer starts at 1 s, so the new map icon opens about 0.45 s into the focus.
    /// </summary>
    private const float NEWCHAPTER_FOCUS_MAPICON_ENABLE_THRESHOLD = 0.55f;    //< 新マップ開放演出(MapIcon開始タイミング) 
    private const float MAPICON_EFFECTWAIT_SEC = 0.05f;    //< 新マップ開放演出(MapIconエフェクト再生まで待機時間) 

    /// <summary>
    /// Button whose clear effect is playing; set when the clear-label state is entered and reset to
    /// null when it is left, so OnFinishClearEffect reaches the same button that started the
    /// effect.
    /// </summary>
    private Wizard.ChapterSelectButton _clearEffectPlayingChapter = null;
    /// <summary>
    /// One-shot guards for the unlock states, keeping the clear label, the focus change and the new
    /// icon's effect from repeating every frame.
    /// </summary>
    private bool IsClearLabelDisplayed = false;
    private bool IsNewMapIconOpened = false;
    private bool IsNewMapIconFocused = false;

    /// <summary>
    /// Number of open chapters, equal to the count of buttons built by SetupChapterList;
    /// nowAreaAllNum - 1 is therefore the index of the last open chapter, which the intro and the
    /// unlock focus select.
    /// </summary>
    private int nowAreaAllNum = 0;

    // マップ変更前に自動で移動してるかどうか
    private bool IsPlayingUnlockChapter = false;

    // クリアラベルエフェクト
    private GameObject _clearEffect;
    // 既読ラベルエフェクト
    private GameObject _alreadyReadEffect;

    /// <summary>
    /// Local y given to PlayerIcon in onOpen, with x set to 0 at the same time.
    /// </summary>
    private const float PLAYERICON_Y = -320f;

    [SerializeField]
    private GameObject PlayerIcon;
    [SerializeField]
    private AreaSelInfo ClearPresentInfo;
    [SerializeField]
    private UITexture SelectCharaTexture;    
    /// <summary>
    /// Slide targets of SelectCharaTexture used by _MoveToScreenSelectChara: x 5 in view, x 1024
    /// out.
    /// </summary>
    private const float CLASSTEXTURE_X_IN = 5f;
    private const float CLASSTEXTURE_X_OUT = 1024f;
    [SerializeField]
    private Wizard.ClassInfoParts SelectClassInfo;
    [SerializeField]
    private GameObject RightPartsRoot;

    // カード一覧最大値
    public const int CHAPTERLIST_CAPACITY_DEFAULT = 8;
    /// <summary>
    /// Slide targets of ChapterListRoot used by _MoveToScreenChapterList.
    /// </summary>
    private const float CHAPTERLIST_X_IN = -200;
    private const float CHAPTERLIST_X_OUT = 300;
    private const int CHAPTERLISTICON_MAX = 5;          //< 表示座標の最大インデックス
    /// <summary>
    /// Vertical step between chapter buttons. SetupChapterList, the scroll jump in SelectChapter,
    /// the gear angle in UpdateChapterList and the clip height in LimitAreaScroll all scale by it.
    /// </summary>
    public const float CHAPTERLISTICON_OFFSET_Y = 80;  //< Y方向の間隔
    /// <summary>
    /// Subtracted from the list-length term in the gear-angle formula of UpdateChapterList.
    /// </summary>
    public const int CHAPTERLISTICON_MARGIN = 50;  //< Y方向の間隔(追加分? 安全のための値)
    public const float CHAPTERLIST_SCROLL_RADIUS = 200;  //< スクロールの半径
	public const float CHAPTERLIST_SWITCH_SEC = 0.5f;  //< スイッチのアニメーション時間
    /// <summary>
    /// Written to the sorting order of the top bar's UIPanel in onFirstStart.
    /// </summary>
    private const int SORTINGORDER_EFFECT_OVER = 1; //< 数字の方が後ろに出る

    /// <summary>
    /// Clip offset, centre and base size applied to the chapter list panel by LimitAreaScroll,
    /// which adds height per button.
    /// </summary>
    private static readonly Vector2 CHAPTERLIST_PANEL_CLIPOFFSET = new Vector2(0f, -420f);
    private static readonly Vector2 CHAPTERLIST_PANEL_CLIPPOS = new Vector2(0f, 0f);
    private static readonly Vector2 CHAPTERLIST_PANEL_CLIPSIZE = new Vector2(1200f, 80f);

    [SerializeField]
    private Wizard.ChapterSelectButton _chapterSelectButtonOriginal;
    [SerializeField]
    private GameObject ChapterListRoot;
    [SerializeField]
    private UIScrollView ChapterListScrollView;
    [SerializeField]
    private SpringPanel ChapterListSpringPanel;
    /// <summary>
    /// Buttons for open chapters only, in ChapterDataList order. It is null until SetupChapterList
    /// runs, which is why the marquee and scroll helpers check for null: onOpen and onMove can
    /// reach them earlier.
    /// </summary>
    private List<Wizard.ChapterSelectButton> _chapterSelectButtonList = null;
    /// <summary>
    /// Every chapter of the section, open or not, as built by ChapterInfoCreater or
    /// SetupChapterDataListTutorial. SelectChapterIndex and the button click handlers index this
    /// list, not the button list.
    /// </summary>
    public List<ChapterData> ChapterDataList;

    /// <summary>
    /// Scroll y seen on the previous frame; UpdateChapterList recomputes the gear angle and sphere
    /// rotation only on frames where it differs.
    /// </summary>
    private float ChapterListScrollYPrev;

    /// <summary>
    /// Locator and effect of the tutorial tap hint; StartEffectTap checks the effect, StopEffectTap
    /// checks the locator, and both are cleared together.
    /// </summary>
    private GameObject ChapterListTapEffectLocator;
    private Effect ChapterListTapEffect;

    [SerializeField]
    private Wizard.ChapterSelectSphere _chapterSelectSphere;

    [SerializeField]
    private GameObject _chapterListScrollCollision;
    [SerializeField]
    private GameObject _chapterEffectLocator;
    [SerializeField]
    private Wizard.StorySummaryDialog _summaryDialogPrefab;
    [SerializeField]
    private Wizard.StoryLeaderSelectSummaryDialog _storyLeaderSelectSummaryDialog;
    [SerializeField]
    private Wizard.StoryChapterSelectDialog _storyCharaSelectDialog;
    /// <summary>
    /// Created in LoadAndSetupResourcesAsync and disposed in onClose; SelectChapter,
    /// StartScenarioSummary and the sub-chapter dialog read summaries from it.
    /// </summary>
    private Wizard.ScenarioSummary m_ScenarioSummary = null;

    private Cute.NetworkManager NetworkManager;

    // 選択中の章のインデックス
    private int SelectChapterIndex;
    // 選択中の章のデータ
    private ChapterData _selectChapterData;

    /// <summary>
    /// Feature switches chosen per mode in onFirstStart and read throughout the view.
    /// </summary>
    private bool IsUseChapterListScroll;
    private bool IsUseChapterListTapEffect;
    private bool IsUseClearPresentInfo;
    private bool IsUseChapterListSwitch;
    /// <summary>
    /// Whether the wheel scrolled on the previous frame; when it stops, UpdateChapterList resets
    /// the sphere rotation just as it does on mouse release.
    /// </summary>
    private bool _usedScrollWheel;

    /// <summary>
    /// Filled by the DeckInfoTask in Setup and read by OnEndScenarioSummary to find default decks;
    /// the tutorial modes skip that request, so it remains null there.
    /// </summary>
    private Wizard.DeckGroupListData _deckGroupListData;

    [SerializeField]
    private GameObject CN_Gear_Rotate0;
    [SerializeField]
    private GameObject CN_Gear_Rotate1;
    [SerializeField]
    private GameObject CN_Gear_Rotate2;
    [SerializeField]
    private GameObject CN_Gear_Rotate3;
    [SerializeField]
    private UILabel CN_Chapter_Summary_title;
    [SerializeField]
    private UILabel CN_Chapter_Summary_Desc;
    [SerializeField]
    private GameObject CN_StrategyBtns;
    [SerializeField]
    private UILabel CN_Strategy_PicBtn_Label;
    [SerializeField]
    private UILabel CN_Strategy_VideoBtn_Label;
    [SerializeField]
    private UIToggle CN_Skip_Toggle;
    [SerializeField]
    private UILabel Label_Skip_cn;
    [SerializeField]
    private UIToggle CN_Movie_Subtitle_Toggle;
    [SerializeField]
    private UILabel Label_Movie_Subtitle_cn;
    [SerializeField]
    private GameObject CN_InfoInOut;
    [SerializeField]
    private GameObject CN_BtnInfoInOut;

    /// <summary>
    /// Value of _selectCharaId meaning no character: SelectStoryClassId then returns NO_CLASS_ID,
    /// the top bar returns to StorySelectPage, and the class panel is filled from the section name.
    /// </summary>
    public const int NO_CHARA_ID = 0;
    // 無しのデフォルト値
    public const int NO_CLASS_ID = 0;
    // 無しのデフォルト値
    private const int CHAPTER_NUM_NULL = -1;
    /// <summary>
    /// Section id for which IsEnableSkipStory is false and OnEndScenarioSummary never opens deck
    /// selection.
    /// </summary>
    public const int TUTORIAL_SECTION_ID = 0;

    /// <summary>
    /// Sub-chapter id meaning all sub-chapters at once; stored in SelectSubChapter by the
    /// sub-chapter dialog's all button and used to name that button's textures.
    /// </summary>
    public const int SUB_CHAPTER_ALL = int.MaxValue;

    /// <summary>
    /// Same value as CHAPTER_NUM_NULL, so SetupBGStartMove treats an unset replay index like any
    /// index at or below it.
    /// </summary>
    private const int REPLAY_CHAPTER_INDEX_DEFAULT = -1;

    /// <summary>チュートリアル用の配置データ選択</summary>
    public enum AreaSelectMode
    { 
        Tutorial,       //< チュートリアル
        Story,          //< ストーリー
        TutorialReplay, //< リプレイ
    }

    /// <summary>ストーリータイプ</summary>
    public enum StoryType
    { 
        BeforeBattle = 1, //< バトル前
        AfterBattle  = 2, //< バトル後
    }
    public enum ChapterClearStatus
    {
        NotCleared, //< 未クリア
        AlreadyRead, //< 既読
        Cleared, //< 初クリア、再戦
    }
    private enum LoadStatusTutorialEffect
    {
        NotLoad, //< 未読み込み
        Loading, //< 読み込み中
        Loaded, //< 読み込み済
    }
    private enum CHAPTERUNLOCK_STATE
    {
        STATE_NULL,
        STATE_EFFECT_CLEARLABEL,
        STATE_FOCUS_NEWCHAPTER,
        STATE_DISP_MAPICON,
    }
    private enum MAPMOVE_STATE
    {
        STATE_IDLE,
        STATE_ZOOM_IN,
        STATE_TOEND,
        STATE_END,
    }

    /// <summary>
    /// Per-chapter view data filled by ChapterInfoCreater or SetupChapterDataListTutorial. The
    /// read-only flags are derived from ClearState on each read, so changing ClearState changes all
    /// of them.
    /// </summary>
    public class ChapterData
    {
        public int ChapterID = 0;
        public Vector2 MapIconPos = new Vector2();
        public int ChapterBGID = 0;
        public string ChapterEffectPath;
        public bool IsOpen = false;
        public StoryInfoData.StoryReward[] Reward = null;
        public bool IsUnderMaintenance = false;
        public ChapterClearStatus ClearState { get; set; }
        public bool IsAlreadyRead { get { return ClearState == ChapterClearStatus.AlreadyRead; } }
        public bool IsCleared { get { return ClearState == ChapterClearStatus.Cleared; } }
        /// <summary>
        /// True for AlreadyRead or Cleared. CheckUnlockChapter uses it on the next chapter to skip
        /// the unlock sequence after a replay, and DecideDeckAndStartStory uses it to remember the
        /// replayed index.
        /// </summary>
        public bool IsPlayedChapter { get { return IsAlreadyRead || IsCleared; } }
        public bool IsVisibleMapIcon = true;
        public bool IsEnableDragMapBG = true;
        public bool _isExistStoryBattle = false;
        public bool ShowSubtitles = false;
        public int TutorialStep = 0;
    }

    /// <summary>章</summary>
    public static int _selectChapter { get; private set; }
    /// <summary>節</summary>
    public static int _selectSectionId = 1;
    /// <summary>サブチャプター ID</summary>
    public static int? SelectSubChapter { get; private set; }
    /// <summary>プレイヤーのキャラID</summary>
    public static int _selectCharaId = 0;
    /// <summary>敵のクラスID</summary>
    public static int _selectStoryEnemyClassId = 10;
    /// <summary>敵の感情タイプ</summary>
    public static int _selectStoryEnemyEmotionType = 0; // enemyEmotion_id
    /// <summary>ストーリーのデッキID</summary>
    public static int _selectStoryDeckId = 0;
    /// <summary>選択したデッキのクラスID</summary>
    public static int _selectClassDeckId = 0;
    /// <summary>プレイヤーの感情タイプ</summary>
    public static int _selectStoryEmotionType = 0; // emotion_id
    /// <summary>選んだストーリー Id</summary>
    public static int _selectStoryId
    {
        // Looked up on every read, so it follows later changes to _selectCharaId and
        // _selectChapter.
        get{ return AreaSelectUtility.GetStoryDetailData( _selectCharaId, _selectChapter ).story_id; }
    }
    /// <summary>シナリオ開始前か終了後か</summary>
    public static StoryType _selectStoryType = StoryType.BeforeBattle;

    /// <summary>
    /// Set in OnEndScenarioSummary from the skip preference when skipping is allowed;
    /// ChangeSceneTutorialBattle reads it to go straight to the scenario in replay mode.
    /// </summary>
    public static bool _isUsingBattleSkip = false;

    /// <summary>選択中の章にストーリーバトルがあるかどうか</summary>
    public static bool _isExistStoryBattle = true;

    public static bool _isReqChapterClearPopup = false;

    /// <summary>リプレイした章のインデックス</summary>
    private static int _replayChapterIndex = REPLAY_CHAPTER_INDEX_DEFAULT;

    /// <summary>
    /// Picks the entry of SelectStoryInfoData.BattleSettingDatas whose DeckClassId matches
    /// _selectClassDeckId; for duplicate-class stories the player's current chara id must match as
    /// well. List.Find yields null when nothing matches, and every CheckAndOverride method then
    /// returns without change.
    /// </summary>
    private static BattleSettingData BattleSettingData
    {
        get
        {
            if (SelectStoryInfoData.IsDuplicateClass)
            {
                return SelectStoryInfoData.BattleSettingDatas
                    .Find(battleData =>
                        battleData.DeckClassId == _selectClassDeckId
                        &&
                        battleData.CharaID == GameMgr.GetIns().GetDataMgr().GetPlayerCharaId());
            }
            return SelectStoryInfoData.BattleSettingDatas
                    .Find(battleData => battleData.DeckClassId == _selectClassDeckId);
        }
    }

    /// <summary>
    /// Both enemy ids come from SelectStoryInfoData, so SetSelectStoryData or
    /// CacheChapterParamForScenario must have set it first.
    /// </summary>
    public static int _selectStoryEnemyCharaId
    {
        get
        {
            return SelectStoryInfoData._enemyCharaId;
        }
    }

    public static int _selectStoryEnemyAIId
    {
        get
        {
            return SelectStoryInfoData.enemy_ai_id;
        }
    }

    /// <summary>選択中のストーリーのクラスID</summary>
    public static int SelectStoryClassId
    {
        // Reads the class from the chara parameters of _selectCharaId on every call, so it changes
        // whenever the selected chara does.
        get
        {
            if (_selectCharaId != NO_CHARA_ID)
            {
                return GameMgr.GetIns().GetDataMgr().GetCharaPrmByCharaId(_selectCharaId).class_id;
            }
            return NO_CLASS_ID;
        }
    }
    /// <summary>モードが私情トークの場合は未使用。キャラの成長によって開放される章の数が変化するため、次の章は都度サーバーから取得して調整し、変数として扱わない</summary>
    /// <summary>（クラス別）最初のシナリオのコール時の章番号予定値：新規に開放された章、開放された三角形</summary>
    public static int _currentNumberOfUnlockedChapters = -1;
    /// <summary>その章をクリアすると開放される章の番号。次の章の展開で、表示するリプレイ可能数を変更する為に使用</summary>
    public static int _nextChapter
    {
        get;
        private set;
    }

    /// <summary>ストーリー終了後にクリアテキストを表示するための 文章ID</summary>
    public static string _chapterClearTextID
    {
        get { return SelectStoryInfoData.chapter_clear_text_id; }
    }

    /// <summary>ストーリーのモード</summary>
    public static AreaSelectMode AREASELECT_MODE = AreaSelectMode.Story;

    /// <summary>チュートリアルの章選択かどうか</summary>
    public static bool IsTutorialMode()
    {
        return AREASELECT_MODE == AreaSelectMode.Tutorial || AREASELECT_MODE == AreaSelectMode.TutorialReplay;
    }

    /// <summary>クラスチュートリアルのフラグ</summary>
    /// <returns>クラスチュートリアルかどうか</returns>
    public static bool IsClassTutorial
    {
        // True only for chapter 1 of section 1; OnEndScenarioSummary then skips deck selection and
        // picks a default deck.
        get { return _selectChapter == 1 && _selectSectionId == 1; }
    }

    /// <summary>初見を1020クラスにするかどうか</summary>
    public static bool IsPrologue
    {
        // Same test as IsClassTutorial; ChangeSceneForScenario uses it to open the Prologue scene
        // instead of Scenario.
        get { return _selectChapter == 1 && _selectSectionId == 1; }
    }

    private bool IsEnableSkipStory
    {
        get
        {
            // False for the tutorial section; otherwise the IsEnableSkip flag of the StoryInfo
            // entry whose story_id equals _selectStoryId.
            return _selectSectionId == TUTORIAL_SECTION_ID ? false :
                Wizard.Data.StoryInfo.DataList.Find(data => data.story_id == _selectStoryId).IsEnableSkip;
        }
    }

    /// <summary>
    /// True only in Tutorial mode, as set by onFirstStart; the private setter leaves other classes
    /// read access only.
    /// </summary>
    public bool IsUseChapterListClearedMask { get; private set; }

    public static StoryInfoData SelectStoryInfoData { get; private set;}
    public static void ResetStoryParameters()
    {
        // Clears chapter, deck, chara and both emotion types; section, class deck and enemy class
        // keep their values.
        _selectChapter = 0;
        _selectStoryDeckId = 0;
        _selectCharaId = 0;
        _selectStoryEmotionType = 0; // emotion_id
        _selectStoryEnemyEmotionType = 0; // enemyEmotion_id
    }
    public static void SetSelectStoryData( StoryInfoData inStoryData )
    {
        // Makes the given story current and copies its next chapter, chara and chapter ids into
        // the statics the rest of the class reads.
        SelectStoryInfoData = inStoryData;
        _nextChapter = SelectStoryInfoData.next_chapter_id;
        _selectCharaId = SelectStoryInfoData.chara_id;
        _selectChapter = SelectStoryInfoData.chapter_id;
    }

    public static void SetRecoveryData(Wizard.Battle.Recovery.SetupConditionInfo setupInfo)
    {
        // Emote ids are split on underscores and the second part parsed, so x_4 gives emotion type
        // 4; that part must be an integer or Int32.Parse throws. An id without an underscore
        // leaves the current value.
        if (setupInfo.PlayerInfo.EmoteId.Contains("_"))
        {
            _selectStoryEmotionType = Int32.Parse(setupInfo.PlayerInfo.EmoteId.Split('_')[1]);
        }

        if (setupInfo.EnemyInfo.EmoteId.Contains("_"))
        {
            _selectStoryEnemyEmotionType = Int32.Parse(setupInfo.EnemyInfo.EmoteId.Split('_')[1]);
        }

        _selectStoryEnemyClassId = setupInfo.EnemyInfo.ClassId;

        // Restores the chapter bookkeeping that CacheChapterParamForScenario normally sets, so
        // CheckUnlockChapter has a count to compare when the view opens again.
        _selectChapter = setupInfo.ScenarioCurrentChapterNumber;
        _nextChapter = setupInfo.ScenarioNextChapterNumber;
        _currentNumberOfUnlockedChapters = setupInfo.ScenarioNumberOfUnlockedChapters;
        _selectClassDeckId = setupInfo.ScenarioDeckClassId;

        Wizard.Data.StoryInfo.IsPreBuildDeck = setupInfo.ScenarioDeckIsPreBuild;
        Wizard.Data.StoryInfo.IsTrialDeck = setupInfo.ScenarioDeckIsTrial;
        // Marked done here; onFirstStart sets it back to false when the view starts.
        Wizard.Data.StoryInfo.IsStoryBattleDone = true;
        _selectStoryDeckId = setupInfo.ScenarioDeckNo;

        // CacheChapterParamForScenario saves this key before each story starts, so recovery
        // returns to the last section used.
        _selectSectionId = Wizard.PlayerPrefsWrapper.GetValue( Wizard.PlayerPrefsWrapper.LAST_STORY_SECTION_ID );

        StoryNextSceneSelector.ResetHistoryOfUsingPreBuildDeck();
    }

    public static ChapterData GetSelectChapterData()
    {
        // Without a live view a fresh ChapterInfoCreater list is built just for this lookup.
        // Either way the list is indexed by _selectChapter - 1, so chapter id 3 reads the third
        // entry.
        if (GetInstance() == null)
        {
            var _chapterInfoCreater = new ChapterInfoCreater();
            return _chapterInfoCreater.GetChapterData()[_selectChapter - 1 ];
        }
        return GetInstance().GetChapterDataList()[_selectChapter - 1];
    }

    public static bool CheckValidClearTextID()
    {
        // Needs SelectStoryInfoData to be set; true when its chapter_clear_text_id is neither null
        // nor empty.
        return !string.IsNullOrEmpty(_chapterClearTextID);
    }

    private void SetNetworkManager()
    {
        // Fetched lazily; Setup and ConnectStoryStart both make sure it is set before connecting.
        if (NetworkManager == null)
        {
            NetworkManager = Cute.Toolbox.NetworkManager;
        }
    }

    //  インスタンスシート提供
    public static AreaSelectUI AreaSelectUIInstance;

    public static AreaSelectUI GetInstance()
    {
        // Returns the view stored by onFirstStart, or null before any view has started.
        return AreaSelectUIInstance;
    }

    public override void onFirstStart()
    {
        // Hides the template button; SetupChapterList instantiates active copies of it.
        _chapterSelectButtonOriginal.gameObject.SetActive(false);

        bool isUseTopBar = false;
        // Tutorial mode hides the top bar and scrolling and shows the cleared mask and tap hint;
        // Story and TutorialReplay both scroll and use the switch and top bar, and only Story
        // shows the clear present info.
        switch (AREASELECT_MODE)
        {
            case AreaSelectMode.Tutorial:
                IsUseChapterListScroll = false;
                IsUseChapterListClearedMask = true;
                IsUseChapterListTapEffect = true;
                IsUseClearPresentInfo = false;
                IsUseChapterListSwitch = false;
                isUseTopBar = false;
                break;

            case AreaSelectMode.Story:
                IsUseChapterListScroll = true;
                IsUseChapterListClearedMask = false;
                IsUseChapterListTapEffect = false;
                IsUseClearPresentInfo = true;
                IsUseChapterListSwitch = true;
                isUseTopBar = true;
                break;

            case AreaSelectMode.TutorialReplay:
                IsUseChapterListScroll = true;
                IsUseChapterListClearedMask = false;
                IsUseChapterListTapEffect = false;
                IsUseClearPresentInfo = false;
                IsUseChapterListSwitch = true;
                isUseTopBar = true;
                break;
        }

        // インシーンロード画面の表示
        UIManager.GetInstance().createInSceneLoading( false, false, true, -1 );

        // Published here so static helpers such as GetSelectChapterData use this view's chapter
        // list.
        AreaSelectUIInstance = this;

        var systemText = Wizard.Data.SystemText;

        // 中国語が未定義のテキスト対応                
        CN_Chapter_Summary_title.text = systemText.Get("Nt_Story_001");

        if( Label_Skip_cn != null )
        {
            Label_Skip_cn.text = Wizard.Data.SystemText.Get( "Nt_Story_006" );
        }

        if( Label_Movie_Subtitle_cn != null ) 
        {
            Label_Movie_Subtitle_cn.text = Wizard.Data.SystemText.Get( "OtherConfig_0064" );
        }

        CN_Strategy_PicBtn_Label.text = systemText.Get("Nt_Story_002");
        CN_Strategy_VideoBtn_Label.text = systemText.Get("Nt_Story_003");
        CN_StrategyBtns.gameObject.SetActive(false);

        // The saved value is applied before the listener is attached, so loading it neither writes
        // the preference back nor plays a sound; after that each change is saved and plays the on
        // or off sound.
        CN_Skip_Toggle.Set(Wizard.PlayerPrefsWrapper.GetBool(Wizard.PlayerPrefsWrapper.IS_SKIP_CLEARED_STORY_BATTLE));
        var skipBattleKey = Wizard.PlayerPrefsWrapper.IS_SKIP_CLEARED_STORY_BATTLE;
        EventDelegate.Add( CN_Skip_Toggle.onChange, () =>
            {
                Wizard.PlayerPrefsWrapper.SetBool( skipBattleKey, CN_Skip_Toggle.value );
                GameMgr.GetIns().GetSoundMgr().PlaySe( CN_Skip_Toggle.value ? Se.TYPE.SYS_SETTING_ON : Se.TYPE.SYS_SETTING_OFF );
            } );

        // [N-Tool] 挑戦メッセージの表示
        bool isShowNtInfoIfFreshMan = NtFreshManTutorial.GetInstance().IsFreshMan( NtFreshManTutorial.FreshManType.STORY );
        bool isNotDisplayInfoButton = false;
        // Only non-tutorial modes look up the section; a section found with IsLeaderSelect false
        // hides the info button and forces the info panel out.
        if ( AREASELECT_MODE != AreaSelectMode.Tutorial && AREASELECT_MODE != AreaSelectMode.TutorialReplay )
        {
            StorySectionData storySectionData = Wizard.Data.StorySection.DataList.Find(data => data.Id == _selectSectionId);
            if (storySectionData != null)
            {
                if (!storySectionData.IsLeaderSelect)
                {
                    isNotDisplayInfoButton = true;
                }
            }
        }

        // Same pattern as the skip toggle: apply the saved preference, then attach a listener that
        // saves each change and plays a sound.
        CN_Movie_Subtitle_Toggle.Set(Wizard.PlayerPrefsWrapper.GetBool(Wizard.PlayerPrefsWrapper.MOVIE_SUBTITLES));

        var subtitlesKey = Wizard.PlayerPrefsWrapper.MOVIE_SUBTITLES;
        EventDelegate.Add(CN_Movie_Subtitle_Toggle.onChange, () =>
        {
            Wizard.PlayerPrefsWrapper.SetBool(subtitlesKey, CN_Movie_Subtitle_Toggle.value);
            GameMgr.GetIns().GetSoundMgr().PlaySe(CN_Movie_Subtitle_Toggle.value ? Se.TYPE.SYS_SETTING_ON : Se.TYPE.SYS_SETTING_OFF);
        });

        if (isNotDisplayInfoButton)
        {
            CN_BtnInfoInOut.SetActive(false);
            isShowNtInfoIfFreshMan = false;
        }
        else
        {
            CN_BtnInfoInOut.SetActive(true);
        }
        // Places the info panel without animation, in or out according to the flag worked out
        // above.
        setChangeNtInfoInOut( isShowNtInfoIfFreshMan );
        // [N-Tool] ここまで

        if( isUseTopBar )
        {
            // Back goes to ClassSelectionPage only in Story mode with a chara chosen; otherwise it
            // goes to StorySelectPage.
            var backButtonScene =
                AREASELECT_MODE == AreaSelectMode.Story && _selectCharaId != NO_CHARA_ID
                ? UIManager.ViewScene.ClassSelectionPage
                : UIManager.ViewScene.StorySelectPage;

            // N-Rebuild C-8-18 ストーリーの戻るボタン デザイン変更  
            var changeViewSceneParam = new UIManager.ChangeViewSceneParam()
            {
                OnChange = () => { _isBackTransitionStarted = true; },
            };
            // Created only when the mode uses a top bar, so _topBar stays null in Tutorial mode.
            _topBar = UIManager.GetInstance().CreateTopBar(
                this.gameObject,
                systemText.Get("Story_0002"), // ストーリー
                backButtonScene,
                false,
                changeViewSceneParam);
            var panel = _topBar.GetComponent<UIPanel>();
            if (null != panel)
            {
                panel.sortingOrder = SORTINGORDER_EFFECT_OVER;
            }
        }
        ClearPresentInfo.gameObject.SetActive(IsUseClearPresentInfo);

        if( IsUseChapterListSwitch )
        {
            // The sphere toggles between list and map only in modes that use the switch.
            _chapterSelectSphere.OnClick = () => OnSwitchChapterSelect();
        }

        // Cleared on each start; SetRecoveryData sets it to true for a recovered battle.
        Wizard.Data.StoryInfo.IsStoryBattleDone = false;
        base.onFirstStart();
    }

    protected override void onOpen()
    {
        base.onOpen();

        // チュートリアルを終えている場合はマイページへ
        if ( AREASELECT_MODE == AreaSelectMode.Tutorial && Wizard.Data.Load.data._userTutorial.tutorial_step == 100 )
        {
            UIManager.ChangeViewSceneParam param = new UIManager.ChangeViewSceneParam();
            param.IsDestroy_CurrentView = true;
            UIManager.GetInstance().ChangeViewScene( UIManager.ViewScene.MyPage, param );
            return;
        }

        // Touch stays blocked until OnFadeInEnd calls offNotTouch.
        UIManager.GetInstance().OpenNotTouch();

        // Resets come before Setup: InitBGStartMove puts the intro at STATE_END and
        // InitUnlockChapter the unlock at STATE_NULL, so no animation is in progress when onMove
        // starts working.
        InitBGStartMove();
        InitUnlockChapter();
        // The list is shown but not scrollable; scrolling is enabled later when RightPartsRoot
        // slides in or when the unlock sequence ends.
        SetChapterSelectEnable( true, false );
        SetChapterScrollEnable( false );

        _mapIcon.Init();
        _BG.Init( this );
        _chapterEffect.Init( this, transform );

        SetPlayerIconVisible( false );
        PlayerIcon.transform.localPosition = new Vector3( 0f, PLAYERICON_Y, 0f );

        // The rest of the preparation runs as a coroutine; onMove checks IsSetupEnd and
        // IsFadeInEnd before any per-frame work.
        StartCoroutine( Setup() );
    }

    private IEnumerator Setup()
    {
        // Order matters: requests first, then chapter data, then asset loading that needs
        // ChapterDataList, then list and map setup, then the fade-in whose callback starts the
        // animations.
        IsSetupEnd = false;
        // A new open starts with no sub-chapter chosen.
        SelectSubChapter = null;
        SetNetworkManager();

        if ( IsTutorialMode() )
        {
            // Tutorial chapters come from master data and need no network request; the chara id is
            // then fixed so its resources load like any other chara's.
            SetupChapterDataListTutorial();
            // チュートリアル用のキャラ
            _selectCharaId = 500008;
        }
        else
        {
            //  ストーリー情報の取得
            IsConnectStoryMasterEnd = false;
            // StoryInfoTask fills the StoryInfo list for this section and chara; the loop below
            // waits for its callback.
            var storyInfoTask = new Wizard.StoryInfoTask( Wizard.Data.StorySection.IsLimitedStory );
            storyInfoTask.SetParameter( _selectSectionId, _selectCharaId );
            StartCoroutine( NetworkManager.Connect( storyInfoTask, OnStoryInfoRequestFinished, Wizard.BaseTask.OnRequestFailed, Wizard.BaseTask.OnFailedErrorCode ) );
            // OnStoryInfoRequestFinished sets the flag for any result code, so the loop also ends
            // after a failed request.
            while ( !IsConnectStoryMasterEnd )
            {
                yield return null;
            }

            //  AI のマスタデータ読み込み
            bool isAIMasterDataLoaded = false;
            // Collects one AI CSV descriptor per story that has a battle, from the setting entry
            // of its enemy_ai_id.
            var aiLoadingInfoList = new List<Wizard.Master.AICsvLoadingInfo>();
            for ( int i = 0; i < Wizard.Data.StoryInfo.DataList.Count; i++ )
            {
                StoryInfoData storyInfoData = Wizard.Data.StoryInfo.DataList[ i ];
                if ( storyInfoData._isExistBattle )
                {
                    Wizard.StoryAISettingData settingData = Wizard.Data.Master.StoryAISettingList.GetSettingData( storyInfoData.enemy_ai_id );
                    aiLoadingInfoList.Add( new Wizard.Master.AICsvLoadingInfo( settingData.DeckId, settingData.StyleId, settingData.EmoteId ) );
                }
            }

            // With no battle story the flag is set at once and the wait below ends on its first
            // check.
            if ( aiLoadingInfoList.Count > 0 )
            {
                // The maintenance check runs inside the load callback because
                // CheckStoryMaintenanceCard reads each story's AI deck from the loaded data.
                Wizard.Data.Master.LoadAICsvList( aiLoadingInfoList, () =>
                    {
                        for ( int i = 0; i < Wizard.Data.StoryInfo.DataList.Count; i++ )
                        {
                            CheckStoryMaintenanceCard( Wizard.Data.StoryInfo.DataList[ i ] );
                        }
                        isAIMasterDataLoaded = true;
                    } );
            }
            else
            {
                isAIMasterDataLoaded = true;
            }

            while ( !isAIMasterDataLoaded )
            {
                yield return null;
            }

            //  デッキ情報の取得
            var deckInfoTask = new Wizard.DeckInfoTask();
            // Requests decks of every format; the success callback keeps the result for the
            // default-deck lookup in OnEndScenarioSummary.
            deckInfoTask.SetParameter( Wizard.Format.All );
            UIManager.GetInstance().StartCoroutine( Cute.Toolbox.NetworkManager.Connect( deckInfoTask,
                ( result ) => { _deckGroupListData = deckInfoTask.DeckGroupListData; } ) );
            // Waits on the task's own success flag rather than on the callback.
            while ( !deckInfoTask.IsResultSuccess )
            {
                yield return null;
            }

            // Chapter data is built only after all the requests above have finished.
            SetupChapterDataList();
        }

        StartCoroutine( assetSetting() );

        // Cleared here and set true at the end of LoadAndSetupResourcesAsync; the wait below also
        // polls ClearPresentInfo, _BG and _chapterEffect.
        IsLoadEnd = false;
        StartCoroutine( LoadAndSetupResourcesAsync() );
        _BG.LoadBG( Wizard.Data.StorySection.GetSectionData( _selectSectionId ) );
        _chapterEffect.LoadEffect( ChapterDataList );
        if ( IsUseClearPresentInfo )
        {
            // Skipped when the clear present info is unused; the wait below still polls its
            // GetLoadEnd.
            ClearPresentInfo.LoadClearPresent( ChapterDataList );
        }

        while ( !IsLoadEnd || !ClearPresentInfo.GetLoadEnd() || !_BG.GetLoadEnd() || !_chapterEffect.GetLoadEnd() )
        {
            yield return null;
        }

        // Buttons are built before any SelectChapter call, because SelectChapter,
        // SetupUnlockChapter and SetupBGStartMove all read the button list.
        SetupChapterList();
        _mapIcon.SetupMapIcon( ChapterDataList );

        // Chooses the starting layout: unlock setup if a new chapter opened since the last story
        // start, otherwise the zoomed-out intro. The matching animation starts later in
        // OnFadeInEnd.
        if ( CheckUnlockChapter() )
        {
            SetupUnlockChapter();
        }
        else
        {
            SetupBGStartMove();
        }

        ClearPresentInfo.SetClearPresent( ChapterDataList[ SelectChapterIndex ] );
        _BG.SetActiveBGEffect( true );

        IsFadeInEnd = false;
        // OnFadeInEnd runs once the fade-in completes and lets onMove start its per-frame work.
        UIManager.GetInstance().OnReadyViewScene( true, null, OnFadeInEnd );
        _BG.SetupEnd();
        IsSetupEnd = true;
    }

    protected override void onClose()
    {

        //  material忘れずにnullに
        SelectCharaTexture.material = null;

        // Teardown releases what Setup and LoadAndSetupResourcesAsync created: effects, asset
        // groups, the cue sheet, _BG data, the summary and the clear presents; both animation
        // states are reset last.
        GameMgr.GetIns().GetEffectMgr().StopBuff(EffectMgr.EffectType.CMN_MAP_PLAYERICON, PlayerIcon);

        _mapIcon.Term();

        _chapterEffect.UnLoadEffect();
        _chapterEffect.Term();

        StopEffectTap();

        // Disposes the effects only when the tutorial effect data actually finished loading, then
        // marks it unloaded.
        if (LoadStatusTutorialEffect.Loaded == _loadStatusTutorialEffect)
        {
            GameMgr.GetIns().GetEffectMgr().DisposeLatestMadeEffects();
            _loadStatusTutorialEffect = LoadStatusTutorialEffect.NotLoad;
        }

        // Removes every path loaded by LoadAndSetupResourcesAsync as one group and empties the
        // list.
        Cute.Toolbox.ResourcesManager.RemoveAssetGroup(_resourcePathList);
        _resourcePathList.Clear();

        GameMgr.GetIns().GetSoundMgr().UnloadSe( CUESHEETNAME_MAP );
        
        UnloadUnlockChapterResources();

        _BG.UnLoadBG();
        _BG.Term();

        if(m_ScenarioSummary != null)
        {
            m_ScenarioSummary.Dispose();
        }

        ClearPresentInfo.ReleaseClearPresent();

        Cute.Toolbox.ResourcesManager.RemoveAssetGroup( Cute.Toolbox.ResourcesManager.CardListAssetPathList );
        Cute.Toolbox.ResourcesManager.CardListAssetPathList.Clear();

        // Resets the intro and unlock states; leaving the unlock's icon step this way also runs
        // OnUnlockChapterEnd through ChangeStateUnlockChapter.
        InitBGStartMove();
        InitUnlockChapter();

        base.onClose();
    }

    private void InitBGStartMove()
    {
        // STATE_END means no intro in progress; iTween.Stop also halts any zoom tween still
        // running on the _BG.GetBGRoot() object.
        mapFirstAnimeMoveScene = MAPMOVE_STATE.STATE_END;
        mapFirstAnimeTimer = 0;
        iTween.Stop(_BG.GetBGRoot());
    }

    private void SetupBGStartMove()
    {
        // Selects the last open chapter unless a replay index from the previous story lies before
        // it, in which case the chapter after the replayed one is chosen. With 5 open chapters,
        // replay index 1 selects 2, and replay index 4 or -1 selects 4.
        if (_replayChapterIndex <= CHAPTER_NUM_NULL || _replayChapterIndex >= nowAreaAllNum - 1)
        {
            SelectChapter(nowAreaAllNum - 1, false, true, false);
        }
        else
        {
            SelectChapter(_replayChapterIndex + 1, false, true, false);
        }
        // The replay index is consumed here, so a later open starts from the last chapter again.
        _replayChapterIndex = CHAPTER_NUM_NULL;
        // Hides RightPartsRoot, the clear present info and the strategy buttons instantly;
        // UpdateBGStartMove slides them back in when the zoom finishes.
        _MoveToScreenRightPartsRoot(false, true);
        ClearPresentInfo.MoveToScreen(false, true);
        _StrategyBtnsFadeCN( false, true );
        // On safe-area screens the zoomed-out scale grows with the aspect ratio over 16:9: a 2436
        // by 1125 screen gives 2.165 / 1.778, about 1.22, so a scale near 0.34.
        if (AspectCamera.SafeAreaRate < 1)
        {
            //SafeAreaをもっているとき
            float reverseAspect = (float)Screen.width / (float)Screen.height / (16f/9f);
            _BG.GetBGRoot().transform.localScale = BG_SCALE_ZOOMOUT * reverseAspect;
        }
        else
        {
            _BG.GetBGRoot().transform.localScale = BG_SCALE_ZOOMOUT;
        }

        _BG.GetBGRoot().transform.localPosition = BG_POS_ZOOMOUT;
        // When UIManager.IsIphoneX is set, a fixed 0.35 in x and y replaces the scale computed
        // above.
        if (UIManager.IsIphoneX)
        {
            _BG.GetBGRoot().transform.localScale = new Vector3(0.35f, 0.35f, 1f);
        }

        SetPlayerIconVisible(false);
    }
    private void StartBGStartMove()
    {
        // Starts the intro from idle; onMove advances it through UpdateBGStartMove each frame.
        mapFirstAnimeMoveScene = MAPMOVE_STATE.STATE_IDLE;
        mapFirstAnimeTimer = 0;
    }
    private bool UpdateBGStartMove()
    {
        // Returns true only in STATE_END, and onMove returns early while it is false, so map
        // dragging, icon tracking and scroll-driven selection wait for the intro.
        switch (mapFirstAnimeMoveScene)
        {
            case MAPMOVE_STATE.STATE_IDLE:
                mapFirstAnimeTimer += Time.deltaTime;
                // After 1 s of idle both zoom tweens start together: scale to BG_SCALE_ZOOMIN and
                // move so the selected icon lands at x 0, y BG_POS_ZOOMIN_OFFSET_Y, each over
                // MAPMOVE_TIMER_ZOOMIN.
                if (mapFirstAnimeTimer >= MAPMOVE_TIMER_IDLE)
                {
                    mapFirstAnimeTimer = 0;
                    mapFirstAnimeMoveScene = MAPMOVE_STATE.STATE_ZOOM_IN;
                    iTween.ScaleTo(_BG.GetBGRoot(), iTween.Hash(
                        "scale", BG_SCALE_ZOOMIN,
                        "islocal", true,
                        "time", MAPMOVE_TIMER_ZOOMIN,
                        "easetype", BG_ZOOMIN_EASETYPE)
                        );
                    Vector3 iconpos = _mapIcon.GetMapIconPos(SelectChapterIndex, true);
                    iTween.MoveTo(_BG.GetBGRoot(), iTween.Hash(
                        "islocal", true,
                        "x", BG_SCALE_ZOOMIN.x * (iconpos.x * -1),
                        "y", BG_SCALE_ZOOMIN.y * (iconpos.y * -1) + BG_POS_ZOOMIN_OFFSET_Y,
                        "time", MAPMOVE_TIMER_ZOOMIN,
                        "easetype", BG_ZOOMIN_EASETYPE)
                        );
                }
                break;
            case MAPMOVE_STATE.STATE_ZOOM_IN:
                mapFirstAnimeTimer += Time.deltaTime;
                // When the zoom time has elapsed the player icon and map icon effect appear and
                // the side panels slide in; RightPartsRoot enables list scrolling 0.5 s later.
                if (mapFirstAnimeTimer >= MAPMOVE_TIMER_ZOOMIN)
                {
                    mapFirstAnimeTimer = 0;
                    mapFirstAnimeMoveScene = MAPMOVE_STATE.STATE_TOEND;
                    SetPlayerIconVisible(ChapterDataList[SelectChapterIndex].IsVisibleMapIcon);
                    if (ChapterDataList[SelectChapterIndex].IsVisibleMapIcon)
                    {
                        _mapIcon.StartMapIconEffect(ChapterDataList[SelectChapterIndex].ClearState, SelectChapterIndex);
                    }

                    StartCoroutine(assetSetting());

                    _MoveToScreenRightPartsRoot(true, false);
                    _MoveToScreenSelectChara(true, false);
                    ClearPresentInfo.MoveToScreen(true, false);
                    _StrategyBtnsFadeCN( true, false );

                }
                break;
            case MAPMOVE_STATE.STATE_TOEND:
                mapFirstAnimeTimer += Time.deltaTime;
                // Every frame of the last step keeps easing the map toward the selected icon with
                // a 1.5 s tween time, so a selection change during it is followed.
                mapMoveTarget(MAPMOVE_TIMER_TOEND + 0.5f);
                if (mapFirstAnimeTimer >= MAPMOVE_TIMER_TOEND)
                {
                    // Starts the tutorial tap hint; StartEffectTap does nothing unless the mode
                    // uses it.
                    StartEffectTap();
                    mapFirstAnimeTimer = 0;
                    mapFirstAnimeMoveScene = MAPMOVE_STATE.STATE_END;
                }
                break;
            case MAPMOVE_STATE.STATE_END:
                return true;
        }
        return false;
    }

    private bool _IsPlayingBGStartMove()
    {
        // True from StartBGStartMove until the intro reaches STATE_END; OnSwitchChapterSelect is
        // ignored meanwhile.
        return mapFirstAnimeMoveScene != MAPMOVE_STATE.STATE_END;
    }

    private void InitUnlockChapter()
    {
        // Leaving a running state runs its Exit handler; leaving STATE_DISP_MAPICON therefore also
        // calls OnUnlockChapterEnd.
        ChangeStateUnlockChapter(CHAPTERUNLOCK_STATE.STATE_NULL);
        NewAreaTimer = 0f;
        SetPlayerIconVisible(false);
        IsPlayingUnlockChapter = false;
    }

    private void LoadUnlockChapterResources( System.Action onFinish )
    {
        // The list is rebuilt from scratch for the two clear-label effects; CreateEffect starts
        // only after both assets have loaded.
        _loadEffectResources.Clear();
        _loadEffectResources.Add( Cute.Toolbox.ResourcesManager.GetAssetTypePath("cmn_ui_clear_1", Cute.ResourcesManager.AssetLoadPathType.Effect2D, false) );
        _loadEffectResources.Add( Cute.Toolbox.ResourcesManager.GetAssetTypePath("cmn_ui_clear_2", Cute.ResourcesManager.AssetLoadPathType.Effect2D, false) );
        Cute.Toolbox.ResourcesManager.StartCoroutine_LoadAssetGroupAsync( _loadEffectResources, () => { StartCoroutine( CreateEffect( onFinish ) ); } );
    }

    private IEnumerator CreateEffect( Action onFinish )
    {
        //  クリアラベルエフェクトの読み込み
        var isLoadClearEffect = false;
        // Both effects are created under this view at once; each MaterialSetEndCallback flips its
        // own flag, and onFinish waits for both.
        _clearEffect = Wizard.EffectUtility.CreateEffect2D( new Wizard.Effect2dCreateParam()
        {
            Parent = gameObject,
            EffectName = "cmn_ui_clear_1",
            UnloadAssetList = _loadEffectResources,
            MaterialSetEndCallback = () => isLoadClearEffect = true
        } );

        //  既読ラベルエフェクトの読み込み
        var isLoadAlreadyReadEffect = false;
        _alreadyReadEffect = Wizard.EffectUtility.CreateEffect2D( new Wizard.Effect2dCreateParam()
        {
            Parent = gameObject,
            EffectName = "cmn_ui_clear_2",
            UnloadAssetList = _loadEffectResources,
            MaterialSetEndCallback = () => isLoadAlreadyReadEffect = true
        } );

        //  読み込み完了時にonFinishを呼ぶ
        while ( !isLoadClearEffect || !isLoadAlreadyReadEffect )
            yield return null;
        onFinish.Call();
    }

    private void UnloadUnlockChapterResources()
    {
        // Removes the clear-label assets loaded by LoadUnlockChapterResources; onClose calls it.
        Cute.Toolbox.ResourcesManager.RemoveAssetGroup( _loadEffectResources );
        _loadEffectResources.Clear();
    }

    private void UpdateUnlockChapter()
    {
        // Called each frame by onMove while IsPlayingUnlockChapter is true; STATE_NULL does
        // nothing.
        switch ( StateChapterUnlock )
        {
            case CHAPTERUNLOCK_STATE.STATE_NULL:
                return;
            case CHAPTERUNLOCK_STATE.STATE_EFFECT_CLEARLABEL:
                StateUnlockChapter_EffectClearLabel_Update();
                break;
            case CHAPTERUNLOCK_STATE.STATE_FOCUS_NEWCHAPTER:
                StateUnlockChapter_FocusNewChapter_Update();
                break;
            case CHAPTERUNLOCK_STATE.STATE_DISP_MAPICON:
                StateUnlockChapter_DispMapIcon_Update();
                break;
        }
    }

    //新章が開放したかどうか
    private bool CheckUnlockChapter()
    {
        // A count of CHAPTER_NUM_NULL means no story start or recovery stored a count, so there is
        // nothing to reveal.
        if (_currentNumberOfUnlockedChapters == CHAPTER_NUM_NULL)
        {
            return false;
        }

        ChapterData _nextChapterData = ChapterDataList.Find(data => data.ChapterID == _nextChapter);

        // If the chapter opened by the last story was already read or cleared, that story was a
        // replay and no new chapter appeared.
        if (_nextChapterData != null && _nextChapterData.IsPlayedChapter)
        {
            return false;
        }

        // Otherwise a new chapter opened when more chapters are open now than before the story: 3
        // stored and 4 open gives true.
        return ( nowAreaAllNum > _currentNumberOfUnlockedChapters );
    }

    //新章開放時にすわセットする処理
    private void SetupUnlockChapter()
    {
        // Frames the scene before the reveal: selects the chapter that was last before the story
        // (stored count 3 selects index 2), shows list, chara texture and clear presents
        // instantly, sets the zoomed-in scale and moves toward that chapter with zero tween time,
        // hides its clear mark and the newest map icon, and disables the back button until
        // OnUnlockChapterEnd.
        SelectChapter(_currentNumberOfUnlockedChapters-1, false, true, false);
        _MoveToScreenChapterList(true, true);
        UpdateChapterList(false);
        _MoveToScreenSelectChara(true, true);
        ClearPresentInfo.MoveToScreen(true, true);
        _BG.GetBGRoot().transform.localScale = BG_SCALE_ZOOMIN;
        mapMoveTarget(0);
        SetPlayerIconVisible(false);
        //  最後のチャプタは未開放なので
        _chapterSelectButtonList[SelectChapterIndex].SetClearVisible(false);
        _topBar.SetBackButtonEnable( false );
        _mapIcon.SetActiveMapIcon( nowAreaAllNum - 1, false );
    }

    //新章開放演出を始める
    private void StartUnlockChapter()
    {
        // Scrolling stays off and IsPlayingUnlockChapter diverts onMove to UpdateUnlockChapter
        // until OnUnlockChapterEnd.
        ChangeStateUnlockChapter(CHAPTERUNLOCK_STATE.STATE_EFFECT_CLEARLABEL);
        SetChapterScrollEnable(false);
        IsPlayingUnlockChapter = true;
    }

    private void OnUnlockChapterEnd()
    {
        // Restores what StartUnlockChapter and SetupUnlockChapter turned off, then clears the flag
        // so onMove resumes normal updates.
        SetPlayerIconVisible(ChapterDataList[SelectChapterIndex].IsVisibleMapIcon);
        SetChapterScrollEnable(true);
        CheckPreBuildDeckConfirmDialog();
        _topBar.SetBackButtonEnable( true );
        IsPlayingUnlockChapter = false;
    }

    private void ChangeStateUnlockChapter(CHAPTERUNLOCK_STATE newstate)
    {
        // Requesting the current state does nothing, so Enter handlers never restart their own
        // timers.
        if (StateChapterUnlock == newstate)
        {
            return;
        }

        // The old state's Exit runs before the new state's Enter, and the field is assigned only
        // afterwards, so inside an Enter handler StateChapterUnlock still holds the previous
        // state.
        switch (StateChapterUnlock)
        {
            case CHAPTERUNLOCK_STATE.STATE_EFFECT_CLEARLABEL:
                StateUnlockChapter_EffectClearLabel_Exit();
                break;
            case CHAPTERUNLOCK_STATE.STATE_FOCUS_NEWCHAPTER:
                StateUnlockChapter_FocusNewChapter_Exit();
                break;
            case CHAPTERUNLOCK_STATE.STATE_DISP_MAPICON:
                StateUnlockChapter_DispMapIcon_Exit();
                break;
        }

        switch (newstate)
        {
            case CHAPTERUNLOCK_STATE.STATE_EFFECT_CLEARLABEL: 
                StateUnlockChapter_EffectClearLabel_Enter();
                break;
            case CHAPTERUNLOCK_STATE.STATE_FOCUS_NEWCHAPTER:
                StateUnlockChapter_FocusNewChapter_Enter();
                break;
            case CHAPTERUNLOCK_STATE.STATE_DISP_MAPICON:
                StateUnlockChapter_DispMapIcon_Enter();
                break;
        }

        StateChapterUnlock = newstate;
    }

    // エフェクトとクリアラベル表示
    private void StateUnlockChapter_EffectClearLabel_Update()
    {
        // Without extra data the timer starts at 1.1 s; the clear label finishes when it falls
        // below 0.7 s, 0.4 s in, and the focus starts once it drops below zero, 1.1 s in.
        // FirstClearEffectDelayTime delays only the focus, since it raises both the start value
        // and the label threshold.
        NewAreaTimer -= Time.deltaTime;

        var firstClearEffectDelay = _BG.ChapterExtraData == null ? 0f : _BG.ChapterExtraData.FirstClearEffectDelayTime;
        var startwaitsec = CLEAR_EFFECT_WAIT_SEC + firstClearEffectDelay;

        if (!IsClearLabelDisplayed && NewAreaTimer < (startwaitsec - CLEAR_LABEL_DELAY_SEC ))
        {
            _clearEffectPlayingChapter.OnFinishClearEffect();
            IsClearLabelDisplayed = true;
        }

        if (NewAreaTimer < 0f && !IsNewMapIconFocused)
        {
            IsNewMapIconFocused = true;

            //  最初の章クリアだったら
            if (_BG.ChapterExtraData != null && _BG.ChapterExtraData.FirstClearMoveDelayTime > 0f)
            {
                _BG.SetExtraTexture(_BG.BeforeChapterId + 1);
                StartCoroutine(MoveDelay());
            }
            else
            {
                ChangeStateUnlockChapter(CHAPTERUNLOCK_STATE.STATE_FOCUS_NEWCHAPTER);
            }
        }
    }

    private IEnumerator MoveDelay()
    {
        // Re-reads the delay from _BG.ChapterExtraData, using zero if it is null by then.
        yield return new WaitForSeconds(_BG.ChapterExtraData == null ? 0f : _BG.ChapterExtraData.FirstClearMoveDelayTime);
        ChangeStateUnlockChapter(CHAPTERUNLOCK_STATE.STATE_FOCUS_NEWCHAPTER);
    }

    private void StateUnlockChapter_EffectClearLabel_Enter()
    {
        //背景にエフェクトはれ
        StartCoroutine( _BG.SetClearEffect() );

        //章ボタン取得
        if ( SelectChapterIndex >= 0 && SelectChapterIndex < _chapterSelectButtonList.Count)
        {
            _clearEffectPlayingChapter = _chapterSelectButtonList[SelectChapterIndex];
            _chapterSelectButtonList[ SelectChapterIndex ].UpdateClearState(ChapterDataList[ SelectChapterIndex ].ClearState);
        }

        if (null == _clearEffectPlayingChapter)
        {
            return;
        }
        _chapterSelectButtonList[SelectChapterIndex].OnStartClearEffect();
        
        IsClearLabelDisplayed = false;

        GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_MAP_CLEAR);

        //  クリアラベル表示
        GameObject effect = ChapterDataList[ SelectChapterIndex ].ClearState == ChapterClearStatus.Cleared ? _clearEffect : _alreadyReadEffect;
        effect.transform.parent = _clearEffectPlayingChapter.ClearLabelTransform;
        effect.transform.localPosition = Vector3.zero;
        effect.gameObject.SetActive( true );

        var firstClearEffectDelay = _BG.ChapterExtraData == null ? 0f : _BG.ChapterExtraData.FirstClearEffectDelayTime;
        var startwaitsec = CLEAR_EFFECT_WAIT_SEC + firstClearEffectDelay;

        // Loads the countdown that StateUnlockChapter_EffectClearLabel_Update consumes.
        NewAreaTimer = startwaitsec;
    }

    private void StateUnlockChapter_EffectClearLabel_Exit()
    {
        _clearEffectPlayingChapter = null;
    }

    private void StateUnlockChapter_FocusNewChapter_Update()
    {
        // Each frame eases the map toward the newly selected icon, using ChapterMoveTime from
        // transition extra data or 1 s.
        mapMoveTarget(_BG.TransitionChapterExtraData == null ? MAPMOVE_TIMER_TOEND : _BG.TransitionChapterExtraData.ChapterMoveTime);

        // Once the timer drops below the threshold the new icon is shown with its effect and
        // sound, or kept hidden when the chapter hides it; IsNewMapIconOpened limits this to one
        // pass.
        if (!IsNewMapIconOpened && NewAreaTimer < NEWCHAPTER_FOCUS_MAPICON_ENABLE_THRESHOLD )
        {
            if (!ChapterDataList[SelectChapterIndex].IsVisibleMapIcon)
            {
                _mapIcon.SetActiveMapIcon( SelectChapterIndex, false );
            }
            else
            {
                _mapIcon.SetActiveMapIcon( SelectChapterIndex, true );

                //  解放
                Vector3 mapIconPos = _mapIcon.GetMapIconPos( SelectChapterIndex, false );

                GameMgr.GetIns().GetEffectMgr().Start(EffectMgr.EffectType.CMN_MAP_CHAPTER_1, mapIconPos.x, mapIconPos.y);
                GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_MAP_NEW_AREA_RELEASE);
            }
            IsNewMapIconOpened = true;
        }

        // After 1 s, or 1 s plus FirstClearMoveOutDelayTime, the sequence moves on to the icon
        // step.
        NewAreaTimer -= Time.deltaTime;
        if (NewAreaTimer < 0f)
        {
            ChangeStateUnlockChapter(CHAPTERUNLOCK_STATE.STATE_DISP_MAPICON);
        }
    }

    private void StateUnlockChapter_FocusNewChapter_Enter()
    {
        //  最後のチャプタを選択状態に
        SelectChapter(nowAreaAllNum - 1, false, true, false, true);

        // The newest chapter was just selected with the map icon effect off and isFirstClear true,
        // and the list jumped to it; the camera-move sound plays as the map starts following.
        GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_MAP_CAMERA_MOVE);
        // Focus lasts 1 s, plus FirstClearMoveOutDelayTime when transition extra data exists;
        // IsNewMapIconOpened is re-armed for this state.
        NewAreaTimer = _BG.TransitionChapterExtraData == null ? NEWCHAPTER_FOCUS_SEC : NEWCHAPTER_FOCUS_SEC + _BG.TransitionChapterExtraData.FirstClearMoveOutDelayTime;
        IsNewMapIconOpened = false;
    }
    
    private void StateUnlockChapter_FocusNewChapter_Exit()
    {
        
    }

    private void StateUnlockChapter_DispMapIcon_Update()
    {
        NewAreaTimer -= Time.deltaTime;
        // After the 0.05 s wait the new chapter's icon effect starts as not cleared, and moving to
        // STATE_NULL runs this state's Exit, which ends the sequence.
        if (NewAreaTimer < 0f)
        {
            if( ChapterDataList[ SelectChapterIndex ].IsVisibleMapIcon )
            {
                _mapIcon.StartMapIconEffect( ChapterClearStatus.NotCleared, SelectChapterIndex );
            }
            
            //  一通り終了したら
            ChangeStateUnlockChapter( CHAPTERUNLOCK_STATE.STATE_NULL );
        }
    }

    private void StateUnlockChapter_DispMapIcon_Enter()
    {
        NewAreaTimer = MAPICON_EFFECTWAIT_SEC;
    }

    private void StateUnlockChapter_DispMapIcon_Exit()
    {
        // The sequence ends here, so any transition out of this state, including the reset in
        // InitUnlockChapter, restores scrolling and the back button.
        OnUnlockChapterEnd();
    }

    /// <summary>
    /// Tracks the tutorial tap effect data: Loading blocks LoadAndSetupResourcesAsync, and onClose
    /// disposes the effects only when Loaded.
    /// </summary>
    private LoadStatusTutorialEffect _loadStatusTutorialEffect = LoadStatusTutorialEffect.NotLoad;

    /// <summary>
    /// True while the chapter list is shown and the map is not draggable; flipped by
    /// OnSwitchChapterSelect.
    /// </summary>
    private bool IsChapterSelectEnable = true;
    private bool IsConnectStoryMasterEnd { get; set; }
    private bool IsFadeInEnd { get; set; }
    /// <summary>
    /// Set at the end of Setup; onMove does no per-frame work before both this and IsFadeInEnd are
    /// true.
    /// </summary>
    private bool IsSetupEnd { get; set; }

    [SerializeField]
    private AreaSelectBG _BG = new AreaSelectBG();
    [SerializeField]
    private AreaSelectMapIcon _mapIcon = new AreaSelectMapIcon();
    private AreaSelectChapterEffect _chapterEffect = new AreaSelectChapterEffect();

    /// <summary>
    /// Null in Tutorial mode, where onFirstStart creates no top bar.
    /// </summary>
    private TopBar _topBar = null;

    /// <summary>
    /// Every asset path loaded by LoadAndSetupResourcesAsync; onClose removes them as one group.
    /// </summary>
    private List< string > _resourcePathList = new List<string>();

    //--------------------------------------------------
    // 章リース

    // リソースが読み込まれたかどうか
    private bool IsLoadEnd = true;
    //--------------------------------------------------

    bool isNeedPlaySeOnEndScenarioSummary = true;

    /// <summary>
    /// チュートリアルは一度だけリソースを読み込む
    /// </summary>
    private IEnumerator LoadAndSetupResourcesAsync()
    {
        // Builds the path list in order: chara texture, sub-chapter buttons outside tutorial
        // modes, then one header per chapter. Everything loads as a single group before the
        // clear-label effects, and IsLoadEnd is set only when the summary, tutorial effects and
        // clear effects are ready too.
        string strCharaID = _selectCharaId.ToString(); 
        _resourcePathList.Clear();

        //  キャラ
        _resourcePathList.Add( Cute.Toolbox.ResourcesManager.GetAssetTypePath( strCharaID, Cute.ResourcesManager.AssetLoadPathType.ClassCharaStory, false) );

        //  チュートリアルモードだとまだストーリー情報が開放されていないのでサブチャプターのリソースは抜く
        if ( !IsTutorialMode() ) LoadSubChapterResource( _selectSectionId, ChapterDataList );

        // Headers are added for every chapter, open or not.
        foreach ( ChapterData chapterData in ChapterDataList )
        {
            _resourcePathList.Add( Wizard.ChapterSelectButton.GetHeaderPath( chapterData, false ) );
        }
        
        // Tutorial effect data loads only when the tap hint is used; otherwise the status stays
        // NotLoad and the wait below does not block on it.
        if (IsUseChapterListTapEffect)
        {
            _loadStatusTutorialEffect = LoadStatusTutorialEffect.Loading;
            GameMgr.GetIns().GetEffectMgr().InitCommonEffect("Json/EffectTutorialData", false, false, false,
                () => { _loadStatusTutorialEffect = LoadStatusTutorialEffect.Loaded; });
        }

        GameMgr.GetIns().GetSoundMgr().LoadSe( CUESHEETNAME_MAP);

        //  超重い
        m_ScenarioSummary = new Wizard.ScenarioSummary(_selectSectionId);

        // Waits for the whole path group, then starts the clear-label effects, which load their
        // own asset group.
        yield return StartCoroutine(Cute.Toolbox.ResourcesManager.LoadAssetGroupAsync( _resourcePathList ) );

        var isLoadedClearEffect = false;
        LoadUnlockChapterResources( () => isLoadedClearEffect = true );

        // Three conditions must hold: summary valid, tutorial effects no longer Loading, and both
        // clear-label effects created.
        while ( !m_ScenarioSummary.IsValid || LoadStatusTutorialEffect.Loading == _loadStatusTutorialEffect || false == isLoadedClearEffect)
        {
            yield return null;
        }

        //  変数群
        var texture = Cute.Toolbox.ResourcesManager.LoadObject<Texture>(Cute.Toolbox.ResourcesManager.GetAssetTypePath(strCharaID, Cute.ResourcesManager.AssetLoadPathType.ClassCharaStory, true), true, false);
        // The chara texture comes from the loaded group; the class panel is then filled by chara
        // id, or by the section name when no chara is chosen, with an empty name for an unknown
        // section.
        SelectCharaTexture.mainTexture = texture;

        if( _selectCharaId != NO_CHARA_ID )
        {
            SelectClassInfo.InitByCharaId( _selectCharaId );
        }
        else
        {
            StorySectionData section = Wizard.Data.StorySection.DataList.Find(data => data.Id == _selectSectionId);
            string sectionName = section != null ? section.Name : string.Empty;
            SelectClassInfo.InitBySectionName(sectionName);
        }

        //  データ読み込み終了
        IsLoadEnd = true;
    }

    /// <summary>サブチャプターのボタンとリザルト画像を読み込む</summary>
    private void LoadSubChapterResource( int sectionId, List<ChapterData> chapterDatas )
    {
        //  クラスデッキの初期化
        _selectClassDeckId = 0;
        // Resetting the story type to BeforeBattle fixes the file names built below;
        // _selectClassDeckId is reset alongside it.
        _selectStoryType = StoryType.BeforeBattle;

        var resources = Cute.Toolbox.ResourcesManager;
        foreach ( var chapterData in chapterDatas )
        {
            //  サブチャプターが存在しない場合スキップ
            StoryInfoData storyInfoData = AreaSelectUtility.GetStoryDetailData( _selectCharaId, chapterData.ChapterID );
            // Chapters without story data or without sub-chapters add nothing.
            if ( storyInfoData == null || !storyInfoData.ExistsSubChapter() ) continue;

            //  全選択用のボタン搾取
            var chapterBtnPath = AreaSelectUtility.ChapterSelectBtnPathPrefix + "_" + Wizard.ScenarioUI.GetScenarioFileBaseName( sectionId, SelectStoryClassId, chapterData.ChapterID, SUB_CHAPTER_ALL, _selectStoryType );
            // Each button needs an _off and an _on texture, so a chapter with two sub-chapters
            // adds six paths: two for the all button and two per sub-chapter. The base name is
            // stored on the story data for later lookup.
            _resourcePathList.Add( resources.GetAssetTypePath( string.Format( "{0}_off", chapterBtnPath ), Cute.ResourcesManager.AssetLoadPathType.StorySubChapterBtnTexture, false ) );
            _resourcePathList.Add( resources.GetAssetTypePath( string.Format( "{0}_on", chapterBtnPath ), Cute.ResourcesManager.AssetLoadPathType.StorySubChapterBtnTexture, false ) );
            storyInfoData.AllReadButtonPath = chapterBtnPath;

            //  サブチャプター毎にボタンとリザルト画像を搾取
            foreach ( var subchapterData in storyInfoData.SubChapterDatas )
            {
                // Sub-chapter names differ from the all button's only in the sub-chapter id passed
                // to GetScenarioFileBaseName.
                var subChapterBtnPath = AreaSelectUtility.ChapterSelectBtnPathPrefix + "_" + Wizard.ScenarioUI.GetScenarioFileBaseName( sectionId, SelectStoryClassId, chapterData.ChapterID, subchapterData.SubChapterId, _selectStoryType );
                _resourcePathList.Add( resources.GetAssetTypePath( string.Format( "{0}_off", subChapterBtnPath ), Cute.ResourcesManager.AssetLoadPathType.StorySubChapterBtnTexture, false ) );
                _resourcePathList.Add( resources.GetAssetTypePath( string.Format( "{0}_on", subChapterBtnPath ), Cute.ResourcesManager.AssetLoadPathType.StorySubChapterBtnTexture, false ) );
                subchapterData.BtnLoadPath = subChapterBtnPath;
            }
        }
    }

    /// <summary>
    /// ハッシュコードを返す
    /// </summary>
    /// <returns>hashcode</returns>
    public override int GetHashCode()
    {
        return base.GetHashCode();
    }
	
    public override void onMove()
    {
        // Until setup and fade-in are done, only the marquees are switched off, on every frame.
        if ( !IsSetupEnd || !IsFadeInEnd )
        {
            //  画面スワイプによったときにマーキーが止まらなくなって文字が消えたから対応
            SetChapterListMarqueeDisable();
            return;
        }

        // During the unlock sequence only the unlock states and button updates run; the intro, map
        // dragging and scroll-driven selection are skipped.
        if ( IsPlayingUnlockChapter )
        {
            UpdateUnlockChapter();

            UpdateChapterList();
            return;
        }

        // Button updates run first; everything after waits for the intro to finish.
        UpdateChapterList();
        if (!UpdateBGStartMove())
        {
            return;
        }
        UpdateTamaArrow();

        // With dragging enabled _BG.UpdateBGDrag runs; otherwise the map keeps easing toward the
        // selected icon.
        if( _BG.IsBGDragEnable() ) _BG.UpdateBGDrag();
        else mapMoveTarget( _BG.TransitionChapterExtraData == null ? MAPMOVE_TIMER_TOEND + 0.5f : _BG.TransitionChapterExtraData.ChapterMoveTime ); 
        
        _mapIcon.UpdateMapIconEffectPos( SelectChapterIndex );

        //  スクロール位置清聴用
        {
            var scrollY = ChapterListScrollView.transform.localPosition.y;
            // Maps the scroll y back to an index with integer division: SelectChapter's jump puts
            // index k at y 400 - 80k, and (450 - y) / 80 gives (50 + 80k) / 80 = k, so the
            // selection holds until y moves at least 30 below or more than 50 above that point.
            // Results outside the button list are clamped.
            var newIndex = (450 - (int)scrollY) / 80;
            if (newIndex < 0) newIndex = 0;
            else if (newIndex >= _chapterSelectButtonList.Count) newIndex = _chapterSelectButtonList.Count - 1;
            
            //  新しい番号通りに選択肢直しておく
            if (newIndex != SelectChapterIndex) SelectChapter(newIndex, true);
        }
        
        base.onMove();
    }
    /// <summary>
    /// 章番号を更新
    /// </summary>
    private void SelectChapter(int newIndex, bool isplayse = false, bool iscalcscroll = false, bool ismapiconeffectenable = true, bool isFirstClear = false)
    {
        // Out-of-range indices, including -1, fall back to 0 rather than throwing.
        SelectChapterIndex = newIndex;
        if (SelectChapterIndex < 0 || SelectChapterIndex >= ChapterDataList.Count)
        {
            SelectChapterIndex = 0;
        }

        // Updates the statics that later scenes read: chapter id, a cleared sub-chapter choice,
        // and whether the chapter has a story battle.
        _selectChapterData = ChapterDataList[SelectChapterIndex];
        _selectChapter = _selectChapterData.ChapterID;

        SelectSubChapter = null;

        _isExistStoryBattle = _selectChapterData._isExistStoryBattle;
        // isFirstClear goes only to _BG.OnChangeSelectChapter; the unlock focus passes true.
        _BG.OnChangeSelectChapter(_selectChapterData, isFirstClear);
        
        // The map icon effect is always stopped, and restarted only when allowed and the icon is
        // visible; the intro and unlock setup pass false and start it themselves later.
        _mapIcon.StopMapIconEffect();
        if( ismapiconeffectenable && ChapterDataList[SelectChapterIndex].IsVisibleMapIcon )
        {
            _mapIcon.StartMapIconEffect(ChapterDataList[SelectChapterIndex].ClearState, SelectChapterIndex );
        }
        SetPlayerIconVisible(ChapterDataList[SelectChapterIndex].IsVisibleMapIcon);

        SwitchChapterEffectVisible();
        ClearPresentInfo.SetClearPresent(ChapterDataList[SelectChapterIndex]);

        // Story mode only: fills the summary text, shows the skip toggle for cleared or skippable
        // chapters and the subtitle toggle per chapter, then lays out the visible toggles again.
        if (AREASELECT_MODE != AreaSelectMode.Tutorial && AreaSelectMode.TutorialReplay != AREASELECT_MODE)
        {
            Wizard.ScenarioSummary.Data summaryData = m_ScenarioSummary.GetData(SelectStoryClassId, ChapterDataList[SelectChapterIndex].ChapterID, null);
            if (summaryData != null)
            {
                CN_Chapter_Summary_Desc.text = summaryData.PastSummary;
            }

            // 既読判定としてスキップできるかの判定用
            bool isCleared = ChapterDataList[SelectChapterIndex].IsCleared || IsEnableSkipStory;
            MonoUtils.SetActive(CN_Skip_Toggle, isCleared);
            Label_Skip_cn.gameObject.SetActive(isCleared);

            // 字幕Toggleの表示制御
            MonoUtils.SetActive(CN_Movie_Subtitle_Toggle, _selectChapterData.ShowSubtitles);

            setNtTogglePos();
        }

        // onMove passes true, so the scroll sound plays on every index change while dragging.
        if (isplayse)
        {
            GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_SCROLL);
        }

        if( iscalcscroll )
        {
            // Jumps the list so the selected button is framed: index 3 gives y 160 and a clip
            // offset of (0, -160). Any spring animation is stopped so it cannot pull the list away
            // again.
            var cy = 400f - SelectChapterIndex * CHAPTERLISTICON_OFFSET_Y;

            var posv = ChapterListScrollView.transform.localPosition;
            posv.y = cy;
            ChapterListScrollView.transform.localPosition = posv;
            ChapterListScrollView.GetComponent<UIPanel>().clipOffset = new Vector2(0, 0 - cy);
            if (ChapterListSpringPanel == null)
            {
                ChapterListSpringPanel = ChapterListScrollView.GetComponent<SpringPanel>();
            }
            if (ChapterListSpringPanel != null)
            {
                ChapterListSpringPanel.target = Vector3.zero;
                ChapterListSpringPanel.strength = 0;
                ChapterListSpringPanel.onFinished = null;
                ChapterListSpringPanel.enabled = false;
            }
        }

        // Arrows follow the list bounds: with 5 buttons, index 4 enables only down and index 0
        // only up; a one-button list or a mode without scrolling enables neither.
        _chapterSelectSphere.IsScrollUpEnable = IsUseChapterListScroll &&
                (_chapterSelectButtonList.Count > 1 && SelectChapterIndex < (_chapterSelectButtonList.Count - 1));
        _chapterSelectSphere.IsScrollDownEnable = IsUseChapterListScroll &&
                (_chapterSelectButtonList.Count > 1 && SelectChapterIndex > 0);
        _chapterSelectSphere.OnSelectChapter(IsChapterSelectEnable);
    }

    private void UpdateTamaArrow()
    {
        // Arrow alpha updates only while the chapter list is shown.
        if ( !IsChapterSelectEnable ) return;
        _chapterSelectSphere.UpdateArrowAlpha();
    }

    private void UpdateChapterList( bool isinterpscale = true )
    {
        // Each button gets the selected index and its own position on every call, before the early
        // return below.
        for(int i = 0; i < _chapterSelectButtonList.Count; i++)
        {
            Wizard.ChapterSelectButton button = _chapterSelectButtonList[i];

            if ( button != null )
            {
                button.UpdateSelectStatus(SelectChapterIndex, i, this, isinterpscale, ChapterListScrollView);
            }
        }
        
        {
            // The scroll-driven part waits until the intro has passed STATE_TOEND, relying on the
            // enum's order.
            if ( mapFirstAnimeMoveScene <= MAPMOVE_STATE.STATE_TOEND ) return;
            var usedScrollWheel = false;
            var yscroll = ChapterListScrollView.transform.localPosition.y; 
            if (ChapterListScrollYPrev != yscroll)
            {
                ChapterListScrollYPrev = yscroll;
                yscroll = 450 - (int)yscroll;
                // Only downward wheel movement without a held button counts as wheel scrolling.
                usedScrollWheel = Input.GetMouseButton(0) == false && Input.mouseScrollDelta.y < 0;
                
                // The sphere rotates with the list only while the mouse button is held or the
                // wheel scrolls, not while the list moves on its own.
                if ( Input.GetMouseButton( 0 ) || usedScrollWheel )
                {
                    _chapterSelectSphere.UpdateRotationOnScroll( yscroll, _chapterSelectButtonList.Count );
                }
                
                //  スクロールバーとギアの動き合わせる
                float value = 0f;
                // With 5 buttons at scroll y 160, yscroll is 290 and (400 - 50 - 290) / 7 * -1 is
                // about -8.6; the first gear eases to +8.6 degrees and the others to -8.6 over 0.1
                // s.
                value = ( _chapterSelectButtonList.Count * CHAPTERLISTICON_OFFSET_Y - CHAPTERLISTICON_MARGIN - yscroll );
                value /= 7f;
                value *= -1;
                iTween.RotateUpdate(CN_Gear_Rotate0, new Vector3(0, 0, -value), 0.1f );
                iTween.RotateUpdate(CN_Gear_Rotate1, new Vector3(0, 0, value), 0.1f );
                iTween.RotateUpdate(CN_Gear_Rotate2, new Vector3(0, 0, value), 0.1f );
                iTween.RotateUpdate(CN_Gear_Rotate3, new Vector3(0, 0, value), 0.1f );
                
            }
            
            // The sphere returns to rest on mouse release, or on the first frame after wheel
            // scrolling stops.
            if (Input.GetMouseButtonUp(0) || (usedScrollWheel == false && _usedScrollWheel))
            {
                _chapterSelectSphere.ResetRotationOnScroll(); 
            }
            _usedScrollWheel = usedScrollWheel;
        
        }
    }

    /// <summary>
    /// リクエスト処理が終わったときのコールバック
    /// </summary>
    /// <param name="successcode">成功終了しているかどうか</param>
    private void OnStoryInfoRequestFinished(Cute.NetworkTask.ResultCode successcode)
    {
        IsConnectStoryMasterEnd = true;
    }
    
    // フェードイン時の何か
    private void OnFadeInEnd()
    {
        // Touch is re-enabled before either animation starts.
        UIManager.GetInstance().offNotTouch();

        // A new chapter is revealed through the unlock states; otherwise the intro zoom runs.
        if( CheckUnlockChapter() ) StartUnlockChapter();
        else 
        {
            StartBGStartMove();

            CheckPreBuildDeckConfirmDialog();
        }

        // Clearing the stored count means a reopen without a new story start never repeats the
        // reveal.
        ClearClassChapterNum();
        IsFadeInEnd = true;
    }


    public static void CheckPreBuildDeckConfirmDialog()
    {
    }

    private static void ShowBuildDeckBuyConfirmDialog( int currentCount, int maxCount )
    {
        int productId = Wizard.PlayerPrefsWrapper.GetValue( Wizard.PlayerPrefsWrapper.LAST_BATTLE_DECK_ID );
        string text;
        if ( currentCount >= maxCount )
        {
            return;
        }
        var langDic = Wizard.Data.SystemText;
        text = langDic.Get( "Story_0057" ); // ご購入予定のビルドデッキは、挑戦可能回数が上限に達しているため、現在選択できないビルドデッキです
        if ( currentCount > 0 )
        {
            text = langDic.Get( "Story_0058" );// ご購入予定のビルドデッキは、挑戦可能回数が残り1回のためチェックをはずすと、現在選択できないビルドデッキです
        }
        DialogBase dia = UIManager.GetInstance().CreateConfirmationDialog(text, "");
        dia.SetButtonLayout( DialogBase.ButtonLayout.BlueBtn_CancelBtn );
        dia.SetTitleLabel( langDic.Get( "Story_0056" ) );
        dia.SetButtonText( langDic.Get( "Shop_0095" ), langDic.Get( "Common_0005" ), null, null );

        dia.onPushButton1 = () =>
            {
                Wizard.Scripts.Network.Data.TaskData.BuildDeckPurchase.BuildDeckPurchasePage.BuildDeckConfirmDialogShow( productId );
                UIManager.GetInstance().ChangeViewScene( UIManager.ViewScene.BuildDeckPurchasePage, null );
                UIManager.GetInstance()._Footer.UpdateCurrentIndex( 5 );
                return;
            };
    }

    public static void ClearClassChapterNum( )
    {
        _currentNumberOfUnlockedChapters = CHAPTER_NUM_NULL;
    }

    #region 章
    /// <summary>
    /// 章一覧のデータを用意
    /// </summary>
    private void SetupChapterDataList()
    {
        // The story path takes the list from ChapterInfoCreater; GetChapterDataList hands out this
        // same list object.
        var chapterInfoCreater = new ChapterInfoCreater();
        ChapterDataList = chapterInfoCreater.GetChapterData();
    }
    /// <summary>
    /// 章一覧のデータを用意
    /// </summary>
    private void SetupChapterDataListTutorial()
    {
        ChapterDataList = new List<ChapterData>(CHAPTERLIST_CAPACITY_DEFAULT);
        ChapterData chapterdata = null;
        Wizard.TutorialAreaSelect chapterlist = null;
        
        for (int i = 0; i < Wizard.Data.Master.TutorialAreaSelectList.Count; i++ )
        {
            chapterlist = Wizard.Data.Master.TutorialAreaSelectList[i];
            chapterdata = new ChapterData();
            chapterdata.ChapterID = chapterlist.ChapterId;
            // _bg_file_name must hold an integer, or int.Parse throws.
            chapterdata.ChapterBGID = int.Parse(chapterlist._bg_file_name);
            chapterdata.MapIconPos.x = chapterlist._x_coordinate;
            chapterdata.MapIconPos.y = chapterlist._y_coordinate;
            chapterdata.ShowSubtitles = chapterlist._show_subtitles == 1 ? true : false;
            chapterdata.ChapterEffectPath = "";
            chapterdata.Reward = null;
            chapterdata.IsUnderMaintenance = false;

            chapterdata.TutorialStep = chapterlist._tutorialStep;
            // Open when the user's tutorial step has reached the chapter's step, cleared only once
            // it has passed it: at step 11, chapters at steps 1, 11 and 21 are open, open and
            // closed, and only the first is cleared.
            chapterdata.IsOpen = Wizard.Data.Load.data._userTutorial.tutorial_step >= chapterlist._tutorialStep;

            // チュートリアルはクリア済みかどうかが分からない為、 NotCleared 以外が未クリア
            if ( Wizard.Data.Load.data._userTutorial.tutorial_step > chapterlist._tutorialStep )
            {
                chapterdata.ClearState = ChapterClearStatus.Cleared;
            }
            else
            {
                chapterdata.ClearState = ChapterClearStatus.NotCleared;
            }
            ChapterDataList.Add(chapterdata);
        }
    }

    /// <summary>
    /// 章一覧の表示用データをセットアップ
    /// </summary>
    private void SetupChapterList()
    {
        // Nothing is built without chapter data; a previous button set is destroyed first, so
        // repeated calls do not stack buttons.
        if (ChapterDataList == null)
        {
            return;
        }

        if ( _chapterSelectButtonList != null )
        {
            for ( int i = 0; i < _chapterSelectButtonList.Count; i++ )
            {
                Destroy( _chapterSelectButtonList[ i ].gameObject );
            }
        }

        _chapterSelectButtonList = new List<Wizard.ChapterSelectButton>(CHAPTERLIST_CAPACITY_DEFAULT);
        nowAreaAllNum = 0;

        for (int i = 0; i < ChapterDataList.Count; i++ )
        {
            // Closed chapters get no button, so nowAreaAllNum counts open chapters only.
            if (ChapterDataList[i].IsOpen)
            {
                Wizard.ChapterSelectButton button = Instantiate(_chapterSelectButtonOriginal);
                button.gameObject.SetActive( true );
                button.transform.parent = ChapterListScrollView.transform;
                // Buttons sit 80 units apart from y -400: index 2 is at y -240 and is named
                // chapterlist_02.
                button.transform.localPosition = new Vector3(0, BG_POS_ZOOMIN_OFFSET_Y + i * CHAPTERLISTICON_OFFSET_Y, 0);
                button.transform.localScale = Vector3.one;
                button.name = "chapterlist_" + (i).ToString("00");
                button.SetChapterData( ChapterDataList[i] , this, ChapterListScrollView);

                // The click handler captures the ChapterDataList index i, while the button's
                // position in the list counts only open chapters; the two agree as long as open
                // chapters precede closed ones.
                int index = i;
                button.OnClick = () =>
                    {
                        switch (AREASELECT_MODE)
                        {
                            case AreaSelectMode.Tutorial:
                                OnTouchChapterListTutorial(index);
                                break;
                            case AreaSelectMode.TutorialReplay:
                                OnTouchChapterListTutorial(index);
                                break;
                            case AreaSelectMode.Story:
                                OnTouchChapterList(index);
                                break;
                        }
                    };

                _chapterSelectButtonList.Add(button);
                nowAreaAllNum++;
            }
        }

        // The clip region is sized to the button count before the scroll view resets its position
        // inside it.
        LimitAreaScroll();

        ChapterListScrollView.ResetPosition();
    }

    public List<ChapterData> GetChapterDataList()
    {
        return ChapterDataList;
    }

    private void OnTouchChapterListTutorial(int chapterindex)
    {
        // Tapping the selected chapter opens its summary and removes the tap hint.
        if (chapterindex == SelectChapterIndex)
        {
            GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);

            StartScenarioSummary(SelectStoryClassId, _selectCharaId, _selectChapter);
            StopEffectTap();
        }
        else
        {
            //  リプレイシーンの場合
            if (AREASELECT_MODE == AreaSelectMode.TutorialReplay)
            {
                // Only TutorialReplay moves the selection; in Tutorial mode tapping another
                // chapter does nothing.
                SelectChapter( chapterindex, true, true );
            }
        }
    }

    private void ChangeSceneTutorialBattle(int tutorialStep)
    {
        // Battle type becomes Story and both sleeves get a fixed id before the scene change.
        DataMgr _dataMgr = GameMgr.GetIns().GetDataMgr();
        _dataMgr.m_BattleType = DataMgr.BattleType.Story;
        _dataMgr.SetPlayerSleeveId(3000011L);
        _dataMgr.SetEnemySleeveId(3000011L);

        UIManager.ChangeViewSceneParam param = new UIManager.ChangeViewSceneParam();

        param.IsShow_CardIntroduction = false;
        param.IsDestroy_AllDialog = false;

        // Steps 1 and 11 open the scenario; step 21 opens a tutorial battle with card
        // introduction, unless a replay is skipping battles, which opens the scenario instead. Any
        // other step changes no scene.
        switch (tutorialStep)
        {
        case 1:
            UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.Scenario, param);
            break;
        case 11:
            UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.Scenario, param);
            break;
        case 21:
            if ( _isUsingBattleSkip && AREASELECT_MODE == AreaSelectMode.TutorialReplay )
            {
                UIManager.GetInstance().ChangeViewScene( UIManager.ViewScene.Scenario, param );
            }
            else
            {
                param.IsShow_CardIntroduction = true;

                GameMgr.GetIns().SetBattleMgr(new Wizard.Battle.Tutorial.Tutorial3BattleMgr( new Wizard.BattleMgr.WithMulliganTutorialBattleMgrContentsCreator( new Wizard.Battle.Recovery.NullRecoveryRecordManager() ) ) );
                UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.Battle, param);
            }
            break;
        }
    }

    private void SetChapterScrollEnable( bool isEnable )
    {
        // The scroll view's enabled state is written only when it differs, and the flag is passed
        // to every existing button.
        if ( null != ChapterListScrollView )
        {
            if ( ChapterListScrollView.enabled != isEnable )
            {
                ChapterListScrollView.enabled = isEnable;
            }
        }

        if ( _chapterSelectButtonList != null )
        {
            foreach ( var chapterButton in _chapterSelectButtonList )
            {
                if ( chapterButton != null )
                {
                    chapterButton.SetScrollEnable( isEnable );
                }
            }
        }
    }

    private void OnTouchChapterList(int chapterindex)
    {
        // Ignored during the unlock sequence.
        if( IsPlayingUnlockChapter ) return;
        
        if ( chapterindex == SelectChapterIndex)
        {
            GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);

            // チャプター内にサブチャプターが存在するか
            SelectStoryInfoData = AreaSelectUtility.GetStoryDetailData( _selectCharaId, _selectChapter );
            // The selected chapter's story data is refreshed first; chapters with sub-chapters
            // open the sub-chapter dialog, others go to the summary.
            if ( SelectStoryInfoData.ExistsSubChapter() )
            {
                StartSubChapterSelect();
            }
            else
            {
                StartScenarioSummary( SelectStoryClassId, _selectCharaId, _selectChapter );
            }
        }
        else
        {
            // A tap on another chapter selects it, plays the scroll sound and jumps the list to
            // it.
            SelectChapter( chapterindex, true, true );
        }
    }
    #endregion

    /// <summary>デッキに合わせてプレイヤーをセットする</summary>
    private void SetupDeckPlayer( DeckData deck )
    {
        // バトル設定へ設定
        DataMgr dataMgr = GameMgr.GetIns().GetDataMgr();

        // デッキ ID を保存
        dataMgr.SetSelectDefDeck( deck.IsDefaultDeck() );
        // デッキの使用キャラクターへ切り替える
        dataMgr.SetPlayerCharaIdBySkinId( deck.GetSkinId( false ) );
        // デッキのカードリストを設定
        dataMgr.SetCurrentDeckData( deck.GetCardIdList() );
        // デッキのスリーブを設定
        dataMgr.SetPlayerSleeveId( deck.GetDeckSleeveID() );

        // マスタから読み込むキャラ ID とサーバーとの通信を行うために必要なキャラ ID は異なるのでオーバーライドする
        CheckAndOverrideCharaID( true );

        // 1-21 の私情トークは変身済の衣装でストーリーに飛ばなければ行けないのでキャラをリザーブさせておく
        SetSkinReserve();
        // プレイヤーモデルのリソース読み込み
        dataMgr.Load();
    }

    /// <summary> ストーリー 1-21 の為に skin_idをリザーブ </summary>
    public static void SetSkinReserve()
    {
        // Applies skin_id_reserve, stored by the summary dialog's confirm button, only for section
        // 14 chapter 21.
        if ( _selectSectionId == 14 && _selectChapter == 21 )
        {
            GameMgr.GetIns().GetDataMgr().SetPlayerCharaIdBySkinId( skin_id_reserve );
        }
    }

    /// <summary>デッキに合わせて敵をセットする</summary>
    private void SetupDeckEnemy()
    {
        // Stories without a battle leave the enemy settings untouched.
        if ( !SelectStoryInfoData._isExistBattle )
        {
            return;
        }
        // バトル設定へ設定
        DataMgr dataMgr = GameMgr.GetIns().GetDataMgr();

        // 使用キャラをセット
        dataMgr.SetEnemyCharaId( _selectStoryEnemyCharaId );

        // 戦闘用データを初期化
        dataMgr.SetStoryAILogicAndDeckData( _selectStoryEnemyClassId, _selectStoryEnemyAIId );
        // スリーブ設定
        dataMgr.SetEnemySleeveId(3000011L);
        // Enemy chara, AI logic and deck, and sleeve are all set before the enemy class data is
        // loaded.
        dataMgr.LoadEnemyClassData();
    }

    /// <summary>デッキが決定した後の処理</summary>
    private void DecideDeckAndStartStory( DeckData deck, bool isBattleEnd )
    {
        // Order matters: CacheChapterParamForScenario refreshes SelectStoryInfoData, the enemy
        // class and CHARA_ID_RESERVE before SetupDeckPlayer and SetupDeckEnemy read them, and the
        // override checks then read the same story's BattleSettingData.
        CacheChapterParamForScenario( deck );
        SetupDeckPlayer( deck );
        SetupDeckEnemy();

        // Deck attribute flags are recorded for later scenes; SetRecoveryData restores these same
        // two flags.
        Wizard.Data.StoryInfo.IsPreBuildDeck = deck.IsDeckAttributeMatch( Wizard.DeckAttributeType.BuildDeck );
        Wizard.Data.StoryInfo.IsTrialDeck = deck.IsDeckAttributeMatch( Wizard.DeckAttributeType.TrialDeck );

        StoryNextSceneSelector.ResetHistoryOfUsingPreBuildDeck();

        CheckAndOverride3dBattleFieldID();
        CheckAndOverrideBgmID();
        CheckAndOverrideEmotionId();

        //  リプレイモードの場合、選択番号を記録しておく
        if ( ChapterDataList[ SelectChapterIndex ].IsPlayedChapter )
        {
            // A replayed chapter is remembered so the next open selects the chapter after it.
            _replayChapterIndex = SelectChapterIndex; 
        }

        // The story-start request is sent last, once all data is in place.
        ConnectStoryStart();
    }

    public static void CheckAndOverrideCharaID( bool isReserve )
    {
        // No matching battle setting means no override.
        if ( BattleSettingData == null )
        {
            return;
        }

        // A non-zero SkinOverRide replaces the player chara; with isReserve true the previous id
        // is kept in CHARA_ID_RESERVE for CheckAndReturnCharaID.
        if (BattleSettingData.SkinOverRide != 0)
        {
            DataMgr dataMgr = GameMgr.GetIns().GetDataMgr();
            if (isReserve)
            {
                CHARA_ID_RESERVE = dataMgr.GetPlayerCharaId();
            }
            dataMgr.SetPlayerCharaId(BattleSettingData.SkinOverRide);
        }
    }

    public static void CheckAndOverride3dBattleFieldID()
    {
        if( BattleSettingData == null )
        {
            return;
        }

        DataMgr dataMgr = GameMgr.GetIns().GetDataMgr();
        // Field id from the battle setting when non-zero, otherwise the story's battle3dfield_id.
        if ( BattleSettingData.Battler3DFieldIdOverRide != 0 )
        {
            dataMgr.SetSoroPlay3DFieldID( BattleSettingData.Battler3DFieldIdOverRide );
        }
        else
        {
            dataMgr.SetSoroPlay3DFieldID( SelectStoryInfoData.battle3dfield_id );
        }
    }
    
    public static void CheckAndOverrideBgmID()
    {
        if( BattleSettingData == null )
        {
            return;
        }
        
        DataMgr dataMgr = GameMgr.GetIns().GetDataMgr();
        // The string NONE means no override, and the story's bgm_id is used instead.
        if ( BattleSettingData.BgmIdOverRide != "NONE" )
        {
            dataMgr.SetStoryBgmID( BattleSettingData.BgmIdOverRide );
        }
        else
        {
            dataMgr.SetStoryBgmID( SelectStoryInfoData.bgm_id );
        }
    }
    
    public static void CheckAndOverrideEmotionId()
    {
        if( BattleSettingData == null )
        {
            return;
        }
        
        // Each emotion is overridden only when its value is non-zero.
        if( BattleSettingData.PlayerEmotionOverRide != 0 )
        {
            _selectStoryEmotionType = BattleSettingData.PlayerEmotionOverRide;
        }
        
        if( BattleSettingData.EnemyEmotionOverRide != 0 )
        {
            _selectStoryEnemyEmotionType = BattleSettingData.EnemyEmotionOverRide;
        }
    }

    public static void CheckAndReturnCharaID( )
    {
        // Restores the chara saved by CheckAndOverrideCharaID and zeroes the reserve, so a second
        // call does nothing.
        if ( CHARA_ID_RESERVE != 0 )
        {
            GameMgr.GetIns().GetDataMgr().SetPlayerCharaId( CHARA_ID_RESERVE );
            CHARA_ID_RESERVE = 0;   //  元に戻したら０に戻しておく
        }
    }

    /// <summary>ストーリー開始時のリクエスト</summary>
    private void ConnectStoryStart()
    {
        if ( NetworkManager == null )
        {
            NetworkManager = Cute.Toolbox.NetworkManager;
        }

        // A blocking loading screen is shown; OnStoryBattleRequestFinished closes it.
        Wizard.ToolboxGame.UIManager.createInSceneLoading( true, false, true, -1 );
        var task = new Wizard.StoryStartTask(Wizard.Data.StorySection.IsLimitedStory);
        // The request carries the story ids for the class, chapter and chosen sub-chapter (null,
        // one id or SUB_CHAPTER_ALL) plus the selected deck id.
        task.SetParameter( AreaSelectUtility.GetChapterStartStoryIds( SelectStoryClassId, _selectChapter, SelectSubChapter ), _selectStoryDeckId );
        StartCoroutine( NetworkManager.Connect( task, OnStoryBattleRequestFinished, Wizard.BaseTask.OnRequestFailed, Wizard.BaseTask.OnFailedErrorCode ) );
    }

    /// <summary>バトル準備完了時のコールバック</summary>
    private void OnStoryBattleRequestFinished( Cute.NetworkTask.ResultCode successcode )
    {
        // ViewSceneの変更
        ChangeSceneForScenario();

        // The result code is not inspected: the scene change is requested first and the loading
        // screen closed after.
        Wizard.ToolboxGame.UIManager.closeInSceneLoading(true);
    }

    /// <summary> サブチャプター一覧のビルド完了宣言。ボタンにコールバックを登録し、ダイアログ内に配置する </summary>
    private void StartSubChapterSelect()
    {
        // Picking one sub-chapter stores its id, picking all stores SUB_CHAPTER_ALL; either choice
        // closes the dialog and opens the summary for it.
        var dia = UIManager.GetInstance().CreateDialogClose( false );
        dia.SetSize( DialogBase.Size.XL );
        dia.SetTitleLabel( Wizard.Data.SystemText.Get( "Story_0073" ) );
        dia.SetButtonLayout( DialogBase.ButtonLayout.CloseBtn );

        var go = GameObject.Instantiate( _storyCharaSelectDialog.gameObject );
        go.GetComponent< Wizard.StoryChapterSelectDialog >().Initialize( m_ScenarioSummary, SelectStoryInfoData
            , ( s ) =>
            {
                GameMgr.GetIns().GetSoundMgr().PlaySe( Se.TYPE.SYS_COMMON_BUTTON );
                dia.Close();
                SelectSubChapter = s.SubChapterId;
                StartScenarioSummary( SelectStoryClassId, _selectCharaId, _selectChapter, SelectSubChapter );
            }
            , () =>
            {
                GameMgr.GetIns().GetSoundMgr().PlaySe( Se.TYPE.SYS_COMMON_BUTTON );
                dia.Close();
                SelectSubChapter = SUB_CHAPTER_ALL;
                StartScenarioSummary( SelectStoryClassId, _selectCharaId, _selectChapter, SUB_CHAPTER_ALL );
            } );
        dia.SetObj( go );
    } 

    /// <summary>章（サブチャプター）のフェードインフェードアウトのリクエスト</summary>
    private void StartScenarioSummary( int classID, int charaID, int chapterID, int? subChapterID = null )
    {
        // No summary for this class, chapter and sub-chapter means the tap ends here with no
        // dialog.
        Wizard.ScenarioSummary.Data data = m_ScenarioSummary.GetData(classID, chapterID, subChapterID);
        if (data == null)
        {
            return;
        }

        // A summary dialog is shown in tutorial modes and in sections that are not leader-select;
        // leader-select story sections go straight to OnEndScenarioSummary.
        bool isNotLeaderSelect = false;
        if ( AREASELECT_MODE != AreaSelectMode.Tutorial && AREASELECT_MODE != AreaSelectMode.TutorialReplay )
        {
            StorySectionData storySectionData = Wizard.Data.StorySection.DataList.Find(sectionData => sectionData.Id == _selectSectionId);
            if (storySectionData != null)
            {
                if (!storySectionData.IsLeaderSelect)
                {
                    isNotLeaderSelect = true;
                }
            }
        }

        // リプレイチュートリアルはリーダーの選択モーダル必要ないので
        // ストーリーのドロップダウンリストを修正する
        if ((AREASELECT_MODE == AreaSelectMode.Tutorial || AREASELECT_MODE == AreaSelectMode.TutorialReplay) || isNotLeaderSelect)
        {
            // Resets the enemy class and story id on the current battle log, when one exists.
            NtBattleLog ntBattleLog = zenvalor.NtLogManager.GetInstance().getBattleLog();
            if (ntBattleLog != null)
            {
                ntBattleLog.cpu_enemy_class_id = 0;
                ntBattleLog.storyId = 0;
            }

            DialogBase dia = UIManager.GetInstance().CreateDialogClose(false);
            dia.SetTitleLabel(Wizard.Data.SystemText.Get("Story_0028"));

            string summaryText = data.PastSummary;

            // Replay is offered in TutorialReplay, or when the story can be skipped and the
            // chapter has a battle.
            bool isEnableReplay = false;
            if (AreaSelectUI.AREASELECT_MODE == AreaSelectMode.TutorialReplay)
            {
                isEnableReplay = true;
            }
            if (IsEnableSkipStory && _selectChapterData._isExistStoryBattle)
            {
                isEnableReplay = true;
            }

            Wizard.ClassCharacterMasterData selectClassCharacterMasterData = null;
            {
                var storyDetailData = AreaSelectUtility.GetStoryDetailData(charaID, chapterID);

                // Duplicate-class stories use the XL leader-select dialog, whose callback records
                // the chosen class character; others use the M summary dialog.
                if ( storyDetailData != null && storyDetailData.IsDuplicateClass )
                {
                    var storyLeaderSelectSummaryDialogGO = GameObject.Instantiate(_storyLeaderSelectSummaryDialog.gameObject);
                    dia.SetSize(DialogBase.Size.XL);
                    storyLeaderSelectSummaryDialogGO.GetComponent< Wizard.StoryLeaderSelectSummaryDialog >().SetLeaderSelectSummary(summaryText, isEnableReplay, _selectChapterData.ShowSubtitles, storyDetailData, (_selectClassCharacterMasterData) => selectClassCharacterMasterData = _selectClassCharacterMasterData);
                    dia.SetObj( storyLeaderSelectSummaryDialogGO );
                }
                else
                {
                    var storySummaryDialogGO = GameObject.Instantiate(_summaryDialogPrefab.gameObject);
                    dia.SetSize(DialogBase.Size.M);
                    // The Quest layout needs a battle story with chara_id 0 outside TutorialReplay
                    // and at least one allowed deck class; anything else gets the Type layout.
                    Wizard.StorySummaryDialog.SummaryType summaryType = storyDetailData != null && storyDetailData._isExistBattle && storyDetailData.chara_id == 0 && AreaSelectUI.AREASELECT_MODE != AreaSelectUI.AreaSelectMode.TutorialReplay && storyDetailData.AvailableDeckClassList.Count > 0 ? Wizard.StorySummaryDialog.SummaryType.Quest : Wizard.StorySummaryDialog.SummaryType.Type;
                    storySummaryDialogGO.GetComponent< Wizard.StorySummaryDialog >().SetSummary(summaryText, isEnableReplay, _selectChapterData.ShowSubtitles, storyDetailData, summaryType);
                    dia.SetObj( storySummaryDialogGO );
                }
            }

            // Confirm turns voice off only for section 0 chapter 1. For section 14 chapter 21 the
            // chosen class character is passed on and its class and skin ids kept for
            // SetSkinReserve.
            dia.onPushButton1 = () =>
                {
                    // ボイスプレイ設定 true の場合ストーリーでボイスを流す
                    if ( ( _selectSectionId == 0 && _selectChapter == 1))
                    {
                        Wizard.ScenarioUI.IsPlayVoice = false;
                    }
                    else
                    {
                        Wizard.ScenarioUI.IsPlayVoice = true;
                    }

                    // 1-21 の 会話は左上のクラスデッキ持ってこないといけないので
                    if (_selectSectionId == 14 && _selectChapter == 21)
                    {
                        OnEndScenarioSummary(selectClassCharacterMasterData);

                        class_id_reserve = selectClassCharacterMasterData.class_id;
                        skin_id_reserve = selectClassCharacterMasterData.skin_id;
                    }
                    else
                    {
                        OnEndScenarioSummary(null);
                    }
                };
            dia.onPushButton2 = OnCancelScenarioSummary;
            dia.SetButtonLayout(DialogBase.ButtonLayout.BlueBtn_CancelBtn);
            dia.SetButtonText(Wizard.Data.SystemText.Get("Dia_ChapterSelect_001_Button"), null, null, null);
            // Confirm gets no click sound here; OnEndScenarioSummary plays a decide or transition
            // sound on its own paths, and cancel goes to OnCancelScenarioSummary.
            dia.ClickSe_Btn1 = Se.TYPE.NONE;
        }
        else
        {
            // ボイスプレイ設定 true の場合ストーリーでボイスを流す
            if ( ( _selectSectionId == 0 && _selectChapter == 1))
            {
                Wizard.ScenarioUI.IsPlayVoice = false;
            }
            else
            {
                Wizard.ScenarioUI.IsPlayVoice = true;
            }

            // リーダーセレクト無しボタン音用
            isNeedPlaySeOnEndScenarioSummary = false;

            // Leader-select path: the voice flag is set the same way, and the decide sound before
            // a voice download prompt is suppressed.
            OnEndScenarioSummary();
        }
    }

    /// <summary>
    /// Refreshes SelectStoryInfoData and, when found, saves the section and story ids to
    /// preferences and fills the statics read by the scenario, the battle and the next open of this
    /// view; with no story data the rest is skipped.
    /// </summary>
    private void CacheChapterParamForScenario( DeckData deck )
    {
        // ダイアログの情報はサーバー変更に伴って届くので、ここを１回フィルターしている
        SelectStoryInfoData = AreaSelectUtility.GetStoryDetailData( _selectCharaId, _selectChapter );

        if( SelectStoryInfoData == null )
        {
            return;
        }

        // 最後に見たストーリーのセクションID
        Wizard.PlayerPrefsWrapper.SetValue( Wizard.PlayerPrefsWrapper.LAST_STORY_SECTION_ID, _selectSectionId );
        // 最後に見たストーリーのID
        Wizard.PlayerPrefsWrapper.SetValue( Wizard.PlayerPrefsWrapper.LAST_STORY_ID, _selectStoryId );

        //-----
        // 次のストーリーはすでに開放されているはず
        _currentNumberOfUnlockedChapters = nowAreaAllNum;

        // The open count stored just above lets CheckUnlockChapter spot a newly opened chapter
        // after return; the chara reserve is cleared before SetupDeckPlayer may set it.
        CHARA_ID_RESERVE = 0;
        // Next chapter and enemy class come from the refreshed story; the deck id is kept for the
        // start request.
        _nextChapter = SelectStoryInfoData.next_chapter_id;
        _selectStoryEnemyClassId = SelectStoryInfoData._enemyClassId;
        // デッキ ID を保存
        _selectStoryDeckId = deck.GetDeckID();
    }

    /// <summary>シーン変更</summary>
    private void ChangeSceneForScenario()
    {
        // The view is destroyed on change, which is why the replay and unlock bookkeeping lives in
        // static fields.
        GameMgr.GetIns().GetDataMgr().m_BattleType = DataMgr.BattleType.Story;
        UIManager.ChangeViewSceneParam param = new UIManager.ChangeViewSceneParam();
        param.IsDestroy_CurrentView = true;

        if( IsPrologue )
        {
            UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.Prologue, param);
        }
        else
        {
            UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.Scenario, param);
        }
    }

    /// <summary>デッキ選択に進む前の処理</summary>
    private void OpenDeckSelect( List<int> ableDeckClassIdList )
    {
        // On deck choice the class id is kept for BattleSettingData; recommended decks that cannot
        // be used open a copy dialog, others prepare voice downloads and then open the
        // confirmation that ends in DecideDeckAndStartStory.
        var onSelectDeck = new System.Action<DialogBase, DeckData>((dialogDeckList, deck) =>
            {
                Wizard.Data.CurrentFormat = deck.Format;

                //  前確認用として覚えておく
                _selectClassDeckId = deck.GetDeckClassID();

                if (deck.IsRecommendDeck() && !zenvalor.NtRecommendDeckOpenType.CanUseRecommend())
                {
                    UIManager.GetInstance().CreateRecommendCopyDialog(deck, null, null);
                }
                else
                {
                    UIManager.GetInstance().StartCoroutine(Wizard.ScenarioUI.CreateTemporaryVoiceDownloadList(() =>
                    {
                        Wizard.StoryDeckSelectConfirmDialog.Create(dialogDeckList, deck, DecideDeckAndStartStory);
                    }));
                }
            });
        CreateDeckSelectForStory( onSelectDeck, SelectStoryInfoData.story_id, ableDeckClassIdList, SelectStoryInfoData.DictDeckSkinIdOverride, isVisibleCreateNewDeckButton: true);

        //OnEndScenarioSummaryでボタン音がならないようにしてたが
        //ストーリー選択で許可してるカード変更したカードの使用が出来ていないので
        //安全をとってここでボタン音をならすように
        isNeedPlaySeOnEndScenarioSummary = true;
    }

    /// <summary>
    /// Fetches the decks usable for this story, then opens the deck select dialog over them.
    /// </summary>
    void CreateDeckSelectForStory(System.Action<DialogBase, DeckData> onSelectDeck, int storyNo, List<int> ableDeckClassIdList, Dictionary<int, int> dictDeckSkinIdOverride, bool isVisibleCreateNewDeckButton)
    {
        var task = new Wizard.StoryDeckListTask(Wizard.Data.StorySection.IsLimitedStory);
        task.SetParameter(storyNo);

        UIManager.GetInstance().StartCoroutine(
            Cute.Toolbox.NetworkManager.Connect(task,
                (result) =>                           // on Success
            {
                // The dialog opens on the format last chosen, read from preferences.
                var format = (Wizard.Format)Wizard.PlayerPrefsWrapper.GetValue(Wizard.PlayerPrefsWrapper.LAST_SELECT_DECK_FORMAT);
                var originalSkinDeckGroupList = task.DeckGroupListData.DeckGroupList;

                // Duplicate-class stories keep only decks of the first allowed class; skin
                // overrides are then applied to the remaining groups.
                if (SelectStoryInfoData.IsDuplicateClass)
                {
                    originalSkinDeckGroupList =
                        Wizard.DeckListUtility.StoryDeckSelectClass(originalSkinDeckGroupList, ableDeckClassIdList.First());
                }

                var deckGroupListData = new Wizard.DeckGroupListData(
                    Wizard.DeckListUtility.ConvertSkinOverrideDeckGroupList(originalSkinDeckGroupList,
                    dictDeckSkinIdOverride, ableDeckClassIdList));

                var onSelectDeckWithRecomendLabel = new System.Action<DialogBase, DeckData>(
                    (dialog, deck) =>
                    {
                        // Usable decks go straight to onSelectDeck. For an unusable custom deck
                        // the deck with the same format and id is taken from the list before skin
                        // overrides, and the incomplete-deck dialog opens for that deck.
                        if (deck.IsUsable())
                        {
                            onSelectDeck(dialog, deck);
                            return;
                        }

                        if (deck.IsDeckAttributeMatch(Wizard.DeckAttributeType.CustomDeck))
                        {
                            var format_ = deck.Format;
                            var id_ = deck.GetDeckID();

                            foreach (var deckGroup in originalSkinDeckGroupList)
                            {
                                var originalDeck = deckGroup.DeckDataList.FirstOrDefault(d => d.Format == format_ && d.GetDeckID() == id_);

                                if (originalDeck != null)
                                {
                                    deck = originalDeck;
                                    break;
                                }
                            }
                        }

                        Wizard.InCompleteDeckDecideDialog.Create(dialog, deck);
                    });

                // CPUストーリーダイアログは、ableDeckClassIdList に含まれないデッキを無効にする必要がある。
                var onUpdateDeckUICustomize = new Action<Wizard.DeckUI>(
                    deckUI =>
                    {
                        // Only Select views change: decks whose class is outside
                        // ableDeckClassIdList become unselectable.
                        if (deckUI.ViewType != Wizard.DeckUI.DeckViewType.Select)
                        {
                            return;
                        }

                        if (ableDeckClassIdList.Contains(deckUI.Deck.GetDeckClassID()))
                        {
                            deckUI.SetSelectable(true);
                        }
                        else
                        {
                            deckUI.SetSelectable(false);
                        }
                    });

                Wizard.DeckSelectUIDialog.Create(Wizard.Data.SystemText.Get("Story_0018"),deckGroupListData, format, Wizard.DeckSelectUIDialog.eFormatChangeUIType.UseOtherCategory, isVisibleCreateNewDeckButton, onSelectDeckWithRecomendLabel, new Wizard.DeckSelectUI.InitOptions{ OnUpdateDeckUICustomize = onUpdateDeckUICustomize })
                    .ShowCautionText(Wizard.Data.SystemText.Get("Story_0019"));
            }));
    }

    //  選んだ章へ
    private void OnEndScenarioSummary( Wizard.ClassCharacterMasterData classCharacterMasterData = null )
    {
        // Allowed deck classes are the class chosen in the leader-select dialog, or else the
        // story's AvailableDeckClassList after its skin override.
        List< int > deckClassIdList = new List<int>();

        // 1-21 は変身する前にストーリー 1-22 に遷移しているバグがあるので
        if (classCharacterMasterData != null)
        {
            SelectStoryInfoData.DeckSkinOverrideWithSelect(classCharacterMasterData.class_id, classCharacterMasterData.chara_id);

            deckClassIdList.Add(classCharacterMasterData.class_id);
        }
        else if ( SelectStoryInfoData != null )
        {
            SelectStoryInfoData.DeckSkinOverride();

            deckClassIdList = SelectStoryInfoData.AvailableDeckClassList;
        }

        // チュートリアル以外にバトル開始可能なストーリーならデッキ選択を表示する
        _isUsingBattleSkip =
            ( IsEnableSkipStory
                || AreaSelectMode.TutorialReplay == AREASELECT_MODE )
                && Wizard.PlayerPrefsWrapper.GetBool(Wizard.PlayerPrefsWrapper.IS_SKIP_CLEARED_STORY_BATTLE);

        // The battle-skip flag was just derived: a skippable story or TutorialReplay, and the skip
        // preference set.
        _selectStoryType = StoryType.BeforeBattle;

        var soundMgr = GameMgr.GetIns().GetSoundMgr();

        // Deck selection opens only outside the tutorial section and class tutorial, for stories
        // with a battle, when not skipping; every other case picks a deck here or needs none.
        if ( _selectSectionId != TUTORIAL_SECTION_ID 
            && !IsClassTutorial
            && _isExistStoryBattle
            && !_isUsingBattleSkip )
        {
            soundMgr.PlaySe(Se.TYPE.SYS_BTN_DECIDE);

            OpenDeckSelect( deckClassIdList );
        }
        else
        {
            DeckData deck = null;

            if (AREASELECT_MODE == AreaSelectMode.Story)
            {
                int deck_id = 0;
                // The default deck id is 90 plus a class id: class tutorial or no battle uses the
                // story class (1 if none), so class 3 picks deck 93; skipping uses the first
                // allowed class.
                if (IsClassTutorial || !_isExistStoryBattle)
                {
                    deck_id = (SelectStoryClassId != NO_CLASS_ID ? SelectStoryClassId : 1 );
                    _selectClassDeckId = SelectStoryClassId;
                    GameMgr.GetIns().GetDataMgr().SetSelectDeckFormat(Wizard.Format.Unlimited);
                }
                else if ( _isUsingBattleSkip )
                {
                    deck_id = deckClassIdList[ 0 ];
                    _selectClassDeckId = deck_id;
                }

                deck = _deckGroupListData.GetDeckListByAttribute(Wizard.DeckAttributeType.DefaultDeck, Wizard.Format.All).First(d => d.GetDeckID() == 90 + deck_id);
            }

            // Scene change per mode: Tutorial runs the current tutorial step, Story starts the
            // story with the chosen deck, TutorialReplay records the replay step and index before
            // running it.
            var changeScene = new System.Action( () =>
                {
                    switch ( AREASELECT_MODE )
                    {
                        // チュートリアルモード
                        case AreaSelectMode.Tutorial:
                            ChangeSceneTutorialBattle( Wizard.Data.Load.data._userTutorial.tutorial_step );
                            break;
                        // ストーリーモード
                        case AreaSelectMode.Story:
                            DecideDeckAndStartStory(deck, false );
                            break;
                        case AreaSelectMode.TutorialReplay:
                            Wizard.Data.Load.data._userTutorial.tutorial_replay_step = _selectChapterData.TutorialStep;
                            _replayChapterIndex = SelectChapterIndex;
                            ChangeSceneTutorialBattle( Wizard.Data.Load.data._userTutorial.tutorial_replay_step );
                            break;
                    }
                } );

            var startChangeScene = new System.Action( () =>
                {
                    // Without a voice download the transition sound plays and the scene changes at
                    // once; otherwise a dialog shows the download size and changes scene on
                    // confirm.
                    if ( !Wizard.ScenarioUI.IsNeedTemporaryVoiceDownload() )
                    {
                        soundMgr.PlaySe(Se.TYPE.SYS_BTN_DECIDE_TRANS);
                        changeScene();
                        return;
                    }

                    //スキップボタンだとならないので次の
                    if( isNeedPlaySeOnEndScenarioSummary )
                    {
                        soundMgr.PlaySe( Se.TYPE.SYS_BTN_DECIDE );
                    }

                    var langDic = Wizard.Data.SystemText;
                    var dia = UIManager.GetInstance().CreateDialogClose();
                    dia.SetTitleLabel( langDic.Get( "Story_0069" ) );
                    dia.SetText( "", false );
                    Wizard.ScenarioUI.NtAddPartWithToggle( dia, langDic.Get( "Story_0065", new string[]{Wizard.ScenarioUI.GetTemporaryVoiceDownloadSizeText()} ), DialogBase.Size.S );
                    dia.SetScrollViewActive( false );
                    dia.SetButtonLayout( DialogBase.ButtonLayout.BlueBtn_CancelBtn );
                    dia.SetButtonText( langDic.Get( "Story_0068" ), null, null, null );
                    dia.onPushButton1 = () =>
                        {
                            changeScene();
                        };
                    dia.ClickSe_Btn1 = Se.TYPE.SYS_BTN_DECIDE_TRANS;
                } );

            // The voice download list is prepared first; startChangeScene runs when it is ready.
            StartCoroutine( Wizard.ScenarioUI.CreateTemporaryVoiceDownloadList( startChangeScene ) );
        }
    }

    /// <summary>キャンセルボタンを押した時</summary>
    private void OnCancelScenarioSummary()
    {
        // Cancel restores the tap hint where it is used and, outside tutorials, reopens the
        // sub-chapter dialog when the chapter has sub-chapters.
        if (IsUseChapterListTapEffect)
        {
            StartEffectTap();
        }

        //  チュートリアル以外かつ、サブチャプターが存在している場合、サブチャプターを表示する
        if (!IsTutorialMode() && SelectStoryInfoData.ExistsSubChapter())
        {
            StartSubChapterSelect();
        }
    }

    private void StartEffectTap()
    {
        // Starts at most one hint: it returns while an effect exists, and anchors to the last
        // button's locator, the newest open chapter.
        if (!IsUseChapterListTapEffect)
        {
            return;
        }
        if (null != ChapterListTapEffect)
        {
            return;
        }

        ChapterListTapEffectLocator = _chapterSelectButtonList[_chapterSelectButtonList.Count - 1].TapEffectLocator;
        ChapterListTapEffect = GameMgr.GetIns().GetEffectMgr().StartBuff(EffectMgr.EffectType.CMN_TUTORIAL_TAP_1, ChapterListTapEffectLocator);
    }

    private void StopEffectTap()
    {
        // Keyed on the locator; clearing both fields lets StartEffectTap start again.
        if (null == ChapterListTapEffectLocator)
        {
            return;
        }

        GameMgr.GetIns().GetEffectMgr().StopBuff(EffectMgr.EffectType.CMN_TUTORIAL_TAP_1, ChapterListTapEffectLocator);
        ChapterListTapEffectLocator = null;
        ChapterListTapEffect = null;
    }

    // 章のスクロールの挙動だが動作して欲しくない部分に動作しているため、範囲を設置しスクロールできないようにする
    /// <summary>スクロールを制限する</summary>
    private void LimitAreaScroll( )
    {
        // Five buttons give a clip height of 80 + 5 * 2 * 80 = 880, with the clip offset reset to
        // (0, -420).
        int areaall = _chapterSelectButtonList.Count;
        UIPanel panel = ChapterListScrollView.transform.GetComponent<UIPanel>();
        panel.clipOffset =
            new Vector2(CHAPTERLIST_PANEL_CLIPOFFSET.x, CHAPTERLIST_PANEL_CLIPOFFSET.y);
        panel.baseClipRegion =
            new Vector4(CHAPTERLIST_PANEL_CLIPPOS.x, CHAPTERLIST_PANEL_CLIPPOS.y,
                CHAPTERLIST_PANEL_CLIPSIZE.x, CHAPTERLIST_PANEL_CLIPSIZE.y + areaall * 2 * CHAPTERLISTICON_OFFSET_Y);
    }

    private void OnSwitchChapterSelect()
    {
        // Ignored while the unlock sequence or the intro plays.
        if( IsPlayingUnlockChapter ) return;
        if( _IsPlayingBGStartMove() ) return;

        // Toggles between list and map: list, chara texture and panels slide, scrolling follows,
        // and map dragging is allowed only with the list hidden and a chapter that permits it.
        IsChapterSelectEnable = !IsChapterSelectEnable;

        SetChapterSelectEnable( IsChapterSelectEnable, true );

        SetChapterScrollEnable( IsChapterSelectEnable );     

        SetPlayerIconVisible( IsChapterSelectEnable && ChapterDataList[SelectChapterIndex].IsVisibleMapIcon );

        _BG.SetBGDragEnable( !IsChapterSelectEnable && ChapterDataList[ SelectChapterIndex ].IsEnableDragMapBG );

        if( IsChapterSelectEnable && ChapterDataList[SelectChapterIndex].IsVisibleMapIcon )
        {
            _mapIcon.StartMapIconEffect(ChapterDataList[SelectChapterIndex].ClearState, SelectChapterIndex );
        }
        else
        {
            _mapIcon.StopMapIconEffect();
        }
    }

    /// <summary>
    /// Set by the top bar's OnChange when the back transition starts.
    /// </summary>
    private bool _isBackTransitionStarted = false;
    private IEnumerator DelayedCall(float time,System.Action callback)
    {

        yield return new WaitForSeconds(time);

        if (_isBackTransitionStarted)
        {
            yield break;
        }

        callback.Call();
    }

    #region アニメーションメソッド
    private void _MoveToScreenRightPartsRoot(bool isIn, bool isImmediate)
    {
        // A 0.5 s slide, or instant; marquees stop while sliding in and only the selected button's
        // marquee restarts once the slide completes.
        float t = isImmediate ? 0.0f : 0.5f;

        if (isIn)
        {
            // アニメーション中はマーキーが動かないようにする(見にくいので)
            SetChapterListMarqueeDisable();

        }

        MoveToScreenObj(RightPartsRoot, isIn ? CHAPTERLISTROOT_X_IN : CHAPTERLISTROOT_X_OUT, t,
            () =>
            {
                if (isIn)
                {
                    SetSelectedChapterMarqueeEnable();
                }
            }
            );

        // 遷移直後にスクロールしてしまってUIが破綻するので少しだけ遅らせる
        if (isIn)
        {
            // Scrolling is enabled when sliding in, at once for an instant move or after t seconds
            // through MoveToScreenRightCallBack; sliding out leaves it unchanged.
            if (isImmediate)
            {
                SetChapterScrollEnable(IsUseChapterListScroll);
            }
            else
            {
                StartCoroutine(MoveToScreenRightCallBack(t));
            }
        }
    }
    IEnumerator MoveToScreenRightCallBack(float time)
    {
        yield return new WaitForSeconds(time);

        SetChapterScrollEnable(IsUseChapterListScroll);
    }

    private void _MoveToScreenChapterList(bool isIn, bool isImmediate)
    {
        // Same marquee handling as for RightPartsRoot, without touching scrolling.
        if (isIn)
        {
            // アニメーション中はマーキーが動かないようにする(見にくいので)
            SetChapterListMarqueeDisable();
        }

        MoveToScreenObj(ChapterListRoot, isIn ? CHAPTERLIST_X_IN : CHAPTERLIST_X_OUT, isImmediate ? 0f : 0.5f,
            () =>
            {
                if (isIn)
                {
                    SetSelectedChapterMarqueeEnable();
                }
            }
            );
        
    }

    private void _MoveToScreenSelectChara(bool isIn, bool isImmediate)
    {
        MoveToScreenObj(SelectCharaTexture.gameObject, isIn ? CLASSTEXTURE_X_IN : CLASSTEXTURE_X_OUT, isImmediate ? 0f : 0.5f, null);
    }

    private void _RotateGearCN( bool isIn, bool isImmediate )
    {
        // Gears turn to 60 degrees when the list comes in and back to 0 when it leaves, the first
        // gear in the opposite direction; running tweens are stopped first so they cannot fight
        // the new target.
        float zRot = 0;
        if (isIn)
        {
            zRot = 60;
        }

        iTween.Stop( CN_Gear_Rotate0 );
        iTween.Stop( CN_Gear_Rotate1 );
        iTween.Stop( CN_Gear_Rotate2 );
        iTween.Stop( CN_Gear_Rotate3 );

        iTween.RotateTo(CN_Gear_Rotate0, iTween.Hash("z", -zRot, "time", isImmediate ? 0f : 0.5f, "easetype", iTween.EaseType.easeOutQuad) );
        iTween.RotateTo(CN_Gear_Rotate1, iTween.Hash("z", zRot, "time", isImmediate ? 0f : 0.5f, "easetype", iTween.EaseType.easeOutQuad) );
        iTween.RotateTo(CN_Gear_Rotate2, iTween.Hash("z", zRot, "time", isImmediate ? 0f : 0.5f, "easetype", iTween.EaseType.easeOutQuad) );
        iTween.RotateTo(CN_Gear_Rotate3, iTween.Hash("z", zRot, "time", isImmediate ? 0f : 0.5f, "easetype", iTween.EaseType.easeOutQuad) );
    }

    private void _StrategyBtnsFadeCN( bool isIn, bool isImmediate )
    {
        // Runs only while the strategy buttons are active. The alpha tween calls
        // OnUpdateTweenStrategyBtnsFade on this object by name, so that method's name must match
        // the string.
        if ( null != CN_StrategyBtns && CN_StrategyBtns.activeSelf )
        {
            float time = isImmediate ? 0f : 0.2f;

            iTween.Stop( CN_StrategyBtns );
            float from = 1.0f;
            float to = 0.0f;
            if ( isIn ) { from = 0.0f; to = 1.0f; }
            iTween.ValueTo( CN_StrategyBtns, iTween.Hash( "from", from, "to", to, "time", time, "onupdate", "OnUpdateTweenStrategyBtnsFade", "onupdatetarget", gameObject ) );
        }
    }
    private void OnUpdateTweenStrategyBtnsFade( float value )
    {
        // Sets the alpha of every child sprite while keeping its colour.
        UISprite[] spriteArray = CN_StrategyBtns.GetComponentsInChildren<UISprite>();
        foreach ( UISprite sprite in spriteArray )
        {
            sprite.color = new Color( sprite.color.r, sprite.color.g, sprite.color.b, value );
        }
    }
    #endregion

    // タマのスイッチのボタンを押された時に
    private void SetChapterSelectEnable( bool enable, bool isplayse = false )
    {
        // Everything moves one way together: list, chara, presents, gears and strategy buttons;
        // the scroll collision follows the list, and map dragging takes the opposite value.
        IsChapterSelectEnable = enable;
        _chapterSelectSphere.UpdateChapterSelectStatus( IsChapterSelectEnable, IsUseChapterListSwitch );
        _MoveToScreenChapterList( enable, false );
        _MoveToScreenSelectChara(enable, false);
        ClearPresentInfo.MoveToScreen(enable, false);
        _RotateGearCN( enable, false );
        _StrategyBtnsFadeCN(enable, false);
        _chapterListScrollCollision.SetActive( enable );
        _BG.SetBGDragEnable( !enable );

        if(isplayse) GameMgr.GetIns().GetSoundMgr().PlaySe(enable ? Se.TYPE.SYS_SETTING_ON : Se.TYPE.SYS_SETTING_OFF);
    }

    private void SetChapterListMarqueeDisable()
    {
        // Returns while the button list is null, so it is harmless before SetupChapterList.
        if ( _chapterSelectButtonList == null )
        {
            return;
        }

        foreach ( Wizard.ChapterSelectButton chapterButton in _chapterSelectButtonList )
        {
            chapterButton.SetMarqueeEnable( false );
        }
    }

    private void SetSelectedChapterMarqueeEnable()
    {
        if ( _chapterSelectButtonList == null )
        {
            return;
        }
        // Only the selected button's marquee restarts.
        _chapterSelectButtonList[ SelectChapterIndex ].SetMarqueeEnable( true );
    }
    
    private void mapMoveTarget( float time )
    {
        // Same target as the intro zoom, recomputed on every call, so calling it each frame makes
        // the map follow selection changes; MoveUpdate eases with easeOutExpo over the given time.
        Vector3 iconpos = _mapIcon.GetMapIconPos( SelectChapterIndex, true );
        iTween.MoveUpdate(_BG.GetBGRoot(), iTween.Hash(
                "islocal", true,
                "x", BG_SCALE_ZOOMIN.x *(iconpos.x * -1),
                "y", BG_SCALE_ZOOMIN.y *(iconpos.y * -1) + BG_POS_ZOOMIN_OFFSET_Y,
                "time", time,
                "easetype", iTween.EaseType.easeOutExpo)
                );
    }

	private void SetPlayerIconVisible( bool isvisible )
	{
		// Starts or stops the player icon buff on PlayerIcon.
		if (isvisible)
		{
			GameMgr.GetIns().GetEffectMgr().StartBuff(EffectMgr.EffectType.CMN_MAP_PLAYERICON, PlayerIcon);
        }
		else
		{
            GameMgr.GetIns().GetEffectMgr().StopBuff(EffectMgr.EffectType.CMN_MAP_PLAYERICON, PlayerIcon);
		}
	}
	
	// 章エフェクトを管理
	private void SwitchChapterEffectVisible()
	{
		// Skips the restart when the selected chapter's effect path is already playing, so moving
		// between chapters with the same effect does not reset it.
		if( _chapterEffect.GetPlayingEffect() == ChapterDataList[SelectChapterIndex].ChapterEffectPath )
		{
			return;
		}
		
		_chapterEffect.StopEffect();
		
        _chapterEffect.PlayEffect(ChapterDataList[SelectChapterIndex].ChapterEffectPath, _chapterEffectLocator.transform.localPosition);
	}

    public string GetChapterTitleStory( int classID, int chapterID )
    {
        // Empty string until the summary has been created.
        if( m_ScenarioSummary == null )
        {
            return "";
        }

        return m_ScenarioSummary.GetData( classID, chapterID, /*subchapter*/ null ).Title;
    }

    // チュートリアル開始後にキャラの一時切り替えを行うとバトル終了後にキャラが戻らなくなる為 AreaSelectUI シーン上で退避
    public static int CHARA_ID_RESERVE = 0;

    /// <summary>1-21の私情トークに飛ばなければならないので</summary>
    private static int class_id_reserve = 0;
    /// <summary>1-21の私情トークに飛ばなければならないので</summary>
    private static int skin_id_reserve = 0;

    private void CheckStoryMaintenanceCard( StoryInfoData storyInfoData )
    {
        // Only battle stories are checked; the AI deck is looked up through the file name of its
        // setting's DeckId, and the first maintenance card marks the chapter and stops the scan.
        if( ! storyInfoData._isExistBattle )
        {
            return;
        }

        int deckID = Wizard.Data.Master.StoryAISettingList.GetSettingData(storyInfoData.enemy_ai_id).DeckId;
        var deckMasterKey = "ai/" + Wizard.Data.Master.AIDeckFileNameList.GetFileName(deckID);
        var deckdata = GameMgr.GetIns().GetDataMgr().m_AIDataLibrary.SearchDeckData( deckMasterKey );

        foreach( KeyValuePair< int, Wizard.AICardData > pair in deckdata.CardDic )
        {
            int cardID = pair.Key;
            if( GameMgr.GetIns().GetDataMgr().IsMaintenanceCard( cardID ) )
            {
                storyInfoData.IsMaintenanceChapter = true;

                return;
            }
        }
    }

    public void OnClickStrategyPic( GameObject btn )
    {
    }

    public void OnClickStrategyVideo( GameObject btn )
    {
    }

    // [N-Tool] 挑戦メッセージの表示
    public bool NtInfoInOut_IsIn = true;
    /// <summary>
    /// Local x of CN_InfoInOut when in and when out.
    /// </summary>
    private float NtInfoIn_x = -24.0f;
    private float NtInfoOut_x = -451.0f;
    public void OnClickChangeNtInfoInOut( GameObject btn )
    {
        // Each click flips the panel, moves it over 0.3 s and stores the matching state with
        // ToggleFreshman.
        GameMgr.GetIns().GetSoundMgr().PlaySe( Se.TYPE.SYS_BTN_DECIDE );
        NtInfoInOut_IsIn = !NtInfoInOut_IsIn;
        iTween.MoveTo( CN_InfoInOut, iTween.Hash( "islocal", true, "x", NtInfoInOut_IsIn?NtInfoIn_x:NtInfoOut_x, "time", 0.3f) );
        if ( NtInfoInOut_IsIn )
        {
            NtFreshManTutorial.GetInstance().ToggleFreshman( NtFreshManTutorial.FreshManType.STORY, true );
        }
        else
        {
            NtFreshManTutorial.GetInstance().ToggleFreshman( NtFreshManTutorial.FreshManType.STORY, false );
        }
    }

    // 強制的にInかOut
    public void setChangeNtInfoInOut( bool state )
    {
        // Sets the position instantly, for use during setup.
        NtInfoInOut_IsIn = state;
        Vector3 posv = CN_InfoInOut.transform.localPosition;
        if( NtInfoInOut_IsIn )
        {
            posv.x = NtInfoIn_x;
        }
        else
        {
            posv.x = NtInfoOut_x;
        }
        CN_InfoInOut.transform.localPosition = posv;
    }

    void Awake()
    {
        // The chara texture is hidden when Certification.IsBanshuOpen is true.
        if (Cute.Certification.IsBanshuOpen && SelectCharaTexture != null)
        {
            SelectCharaTexture.gameObject.SetActive( false );
        }
        
        // When UIManager.IsIphoneX is set, RightPartsRoot's parent anchor shifts 40 px left, the
        // strategy buttons' parent anchor 40 px right, and a safe-area panel prefab is placed
        // under the _BG.GetBGRoot() object.
        if( UIManager.IsIphoneX )
        {
            var anchor = RightPartsRoot.transform.parent.GetComponent<UIAnchor>();
            if( anchor != null )
            {
                anchor.pixelOffset = new Vector2(-40.0f,0);
                anchor.enabled = true;
            }
            
            var anchor2 = CN_StrategyBtns.transform.parent.GetComponent<UIAnchor>();
            if( anchor2 != null )
            {
                anchor2.pixelOffset = new Vector2(40.0f,0);
                anchor2.enabled = true;
            }

            GameObject safearea = Instantiate( Resources.Load( "Prefab/IPhoneAreaSelectSafeAreaPanel" ) ) as GameObject;
            safearea.transform.parent = _BG.GetBGRoot().transform;
            MonoUtils.Reset(safearea.transform);
        }
    }

    private void setNtTogglePos()
    {
        // Lays out the visible toggles: one is centred at x 139, two go to x 66 and 221 in the
        // order skip then subtitle, and none leaves positions unchanged.
        float[] LINE_X = new float[]{66f,221f};

        List<GameObject> objectList = new List<GameObject>();

        if( CN_Skip_Toggle.gameObject.activeSelf )
        {
            objectList.Add( CN_Skip_Toggle.gameObject );
        }

        if( CN_Movie_Subtitle_Toggle.gameObject.activeSelf ) {
            objectList.Add( CN_Movie_Subtitle_Toggle.gameObject );
        }

        if(objectList.Count == 1)
        {
            Vector3 posv = objectList[0].transform.localPosition;
            posv.x = 139.0f;
            objectList[0].transform.localPosition = posv;
        }

        if( objectList.Count == 2 )
        {
            for ( int i = 0; i < objectList.Count; i++ )
            {
                Vector3 posv = objectList[i].transform.localPosition;
                posv.x = LINE_X[i];
                objectList[i].transform.localPosition = posv;
            }
        }
    }
}
