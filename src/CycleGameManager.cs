using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;

/// <summary>
/// Receives touch callbacks through ITouchCallback once Start registers it with TouchManager; of
/// those callbacks only OnTap does any work, and it feeds taps to the same answer hit test that
/// desktop mouse clicks use.
/// </summary>
public class CycleGameManager : GmGameManager, ITouchCallback
{
    public const string _ChartBoostAppID = "YOUR_CHARTBOOST_APP_ID";
    public const string _ChartBoostAppSignature = "YOUR_CHARTBOOST_APP_SIGNATURE";

    private const string GOOGLE_FLURRY_API_KEY = "YOUR_GOOGLE_FLURRY_API_KEY";

    // NOTE: ADD the flurry-keys to run on other platforms.
    private const string AMAZON_FLURRY_API_KEY = "YOUR_AMAZON_FLURRY_API_KEY";// Amazon Distribution
    private const string NOOK_FLURRY_API_KEY = "YOUR_NOOK_FLURRY_API_KEY";// Nook Distribution


    public string _ExitMarker;
    
    /// <summary>
    /// Upper limit on blasts. Reward payouts in ProcessMonsterGameOver and
    /// OnBigBossAfterDeathDelayTimeOut clamp the new count with Mathf.Min, so with 3 here, 2 blasts
    /// held and 2 earned, the count becomes 3.
    /// </summary>
    public int _MaxBlasts = 3;
    
    /// <summary>
    /// Blast count given to the cycle and shown on the HUD each time ResetGame, ResetAllGameData or
    /// ResetCycleController sets up a run.
    /// </summary>
    public int _InitBlasts;

    public string _Currency = "$";

    public CycleController _CycleController;    

    /// <summary>
    /// Seconds the cycle takes in DEATH_SPIN to slide from local z 0 back to the camera offset z;
    /// Update divides mTweenTime by it to get the lerp factor.
    /// </summary>
    public float _CycleDeathSpinTime;
    
    /// <summary>
    /// Degrees per second that the cycle turns about its local y axis while in DEATH_SPIN.
    /// </summary>
    public float _CycleDeathSpinSpeed;
    
    /// <summary>
    /// Seconds the DEAD state takes to bring the cycle from the camera offset z back to 0 before
    /// play resumes, when lives remain.
    /// </summary>
    public float _CycleDeathRespawnTime;
    
    /// <summary>
    /// Prefab fired through PrProjectileManager in OnLose and put on the cycle's spline at the
    /// cycle's current position.
    /// </summary>
    public UnityEngine.GameObject _CycleDeath;

    /// <summary>
    /// Starting track piece. Every reset instantiates it as _TrackList[0], and SetUpFirstTrack
    /// places the chosen theme's first piece after it.
    /// </summary>
    public UnityEngine.GameObject _TrackStart;
    
    /// <summary>
    /// Distance along the start piece's forward axis at which SetUpFirstTrack places the first
    /// theme piece.
    /// </summary>
    public float _TrackStartOffset;

    /// <summary>
    /// Split on '/' into three parts: the first two are joined again as the bundle path and the
    /// third is the asset name of the tunnel prefab.
    /// </summary>
    public string _TrackTransitionURL;
    
    /// <summary>
    /// Forward distance from the old front track at which TransitionTunnelLoaded places the tunnel
    /// piece.
    /// </summary>
    public float _TrackTransitionOffset;
    
    /// <summary>
    /// Set once the tunnel piece is in place and cleared again by ResetGame.
    /// </summary>
    public bool _IsTransitionTrackLoaded;

    /// <summary>
    /// All theme definitions. Element 0 is the only theme a non-member gets, and
    /// RandomizeThemes(true) moves that element to the end of the unlocked list.
    /// </summary>
    public CycleThemeData[] _TrackPieceData;

	public AppStoreItem[] _Lessons;
	
    public AppStoreItem _UnlockAllThemes;
	
    /// <summary>
    /// Forward distance from the last track in _TrackList at which InstantiateTrack places the next
    /// piece.
    /// </summary>
    public float _TrackPieceOffset;
    
    public UnityEngine.GameObject _CycleInventoryObj;

    public CycleContentSettings _ContentSettings;
    
    /// <summary>
    /// Reward tiers, checked in array order; the first tier whose _NumCorrect is reached pays out,
    /// so the tiers need to run from the highest requirement to the lowest. With tiers of 8, 5 and
    /// 0 and 6 correct answers, the 5 tier pays.
    /// </summary>
    public CycleContentRewardSettings[] _ContentRewardSettings;
    
    /// <summary>
    /// Tutorial steps, run by index. Each step has its own difficulty settings and distance, and
    /// reaching the last one ends the tutorial in StartTutorialStage.
    /// </summary>
    public CycleTutorialStage[] _TutorialStages;
    
    public UnityEngine.TextAsset _TutorialTextAsset;
    
    public UiLessonMB _LessonMenu;
    
    public UiEndMonsterDB _UiEndMonsterDB;

    public UnityEngine.GameObject _BigBossEndDBPrefab;
    
    public UiBigBossEndDB _UiBigBossEndDB;
    
    public UiUnlocked _UiUnlocked;
    
    public UiInterface _UiEndGameDB;
    
    public UiTitle _UiTitle;
    
    public UiTutorialDB _UiTutorialDB;
    
    public UiHighScoresOffline _UiHighScoresOffline;

	public LocaleString _SyncErrMsg;

    public LocaleString _RegBonusMsgCreditStart;
    
    public LocaleString _RegBonusMsgCreditEnd;
    
    public LocaleString _RegBonusMsgShotStart;
    
    public LocaleString _RegBonusMsgShotEnd;
    
    public LocaleString _RegMsgBonusGeneric;
 
    public LocaleString _TxtCredits;

    public UnityEngine.AudioClip _MenuMusic;
    
    public UnityEngine.AudioClip _GameMusic;
    
    public UnityEngine.AudioClip _DeathSound;
    
    public UnityEngine.AudioClip _GameOverSound;
    
    public UnityEngine.AudioClip _CycleGoSound;
    
    public UnityEngine.AudioClip _BossDefeatSound;
	
    public bool _IsChartBoostShown;
	
    public bool _UseMonsterSettingsXML;
    
    public string _MonsterSettingsXML;

    public string _LessonDataSettingsXML;
    
    public UnityEngine.Texture2D _MaskTexture;

    /// <summary>
    /// Lead that the first obstacle set after a reset gets on top of its random gap;
    /// OnStartCountDown adds it again before the second set.
    /// </summary>
    public float _FirstObstacleDistance = 100f;

    /// <summary>
    /// Health change sent to the HUD for each wrong answer in CheckForAnswer.
    /// </summary>
    public int _WrongAnswerHealthValue = -34;

    /// <summary>
    /// Seconds the correct answer stays on screen after a wrong answer before Update moves on to
    /// the next question.
    /// </summary>
    public float _CorrectAnswerDispTime = 3f;

    /// <summary>
    /// Correct answers needed to beat a monster, compared in OnTimeUp. UpdateCurrentLessonData
    /// overwrites it from lesson data whenever a matching entry is found.
    /// </summary>
    public int _NumOfAnsReqForMonster = 5;

    /// <summary>
    /// Number of counted bosses after which UpdateGamePlaySettings raises the difficulty one step
    /// when the next theme loads.
    /// </summary>
    public int _NumOfLevelsToChangeDifficulty = 3;

    /// <summary>
    /// Seconds AFTER_BOSS_WAIT holds after a big boss escapes, before the reward dialog shows.
    /// </summary>
    public float _AfterBigBossDeathDelayTime = 3f;

    /// <summary>
    /// Split on '/' like _TrackTransitionURL, so here the bundle path becomes
    /// RS_DATA/PfUiCycleInventory.unity3d and the asset name PfUiCycleInventory.
    /// </summary>
    public string _InventoryURL = "RS_DATA/PfUiCycleInventory.unity3d/PfUiCycleInventory";
    
    public int _ChartBoostShowCount = 5;
    
    /// <summary>
    /// When true, CacheMonsterObjects keeps one inactive copy of each boss type ready, so
    /// LoadMonsterDynamic can copy it at once instead of waiting in BOSS_LOADING.
    /// </summary>
    public bool _CacheMonsterInstances = true;

    /// <summary>
    /// Seconds the rapid fire info panel stays up; the first time a big boss enters rapid fire this
    /// replaces the action timer.
    /// </summary>
    public float _RapidFireInfoDuration = 15f;

    /// <summary>
    /// True from StartTutorial until the tutorial ends. It makes GetObstacle hand out obstacles in
    /// order, leaves track colours unchanged and keeps a death from costing a life.
    /// </summary>
    [System.NonSerialized]
    public bool _TutorialMode;
    
    /// <summary>
    /// Tracks ahead of the cycle, in order. Index 0 is the track whose spline the cycle rides, and
    /// Update appends another piece whenever fewer than two remain.
    /// </summary>
    [System.NonSerialized]
    public List<CycleTrack> _TrackList = new List<CycleTrack>();
    
    /// <summary>
    /// Every obstacle and shield spawned this run, kept so that DestroyAllObstacles can remove them
    /// on reset.
    /// </summary>
    [System.NonSerialized]
    public List<CycleBaseObstacle> _ObstacleList = new List<CycleBaseObstacle>();
    
    /// <summary>
    /// Track just left behind by NextTrack. Update destroys it once the cycle is more than 5 units
    /// into its new spline, so it stays visible until then.
    /// </summary>
    [System.NonSerialized]
    public CycleTrack _PreviousTrack;
    
    /// <summary>
    /// Distance ridden this run, added up each frame from speed. Obstacle trigger points and delete
    /// distances are measured in this same space.
    /// </summary>
    [System.NonSerialized]
    public float _TotalDistance;
    
    public bool _IsStoreVisible;

    /// <summary>
    /// Store identifier passed to ItemsInStoreData.Load in Start.
    /// </summary>
    [System.NonSerialized]
    public static int STORE_ID = 78;

    /// <summary>
    /// Set in Awake and returned by pInstance; the last instance to wake replaces any earlier one.
    /// </summary>
    static CycleGameManager mInstance;


    CycleIntro mCycleIntro;
    
    /// <summary>
    /// Current game state. SetState changes it and keeps mPrevState for the respawn path;
    /// ResetAllGameData is the one place that writes it directly.
    /// </summary>
    CycleGameState mState;
    
    /// <summary>
    /// State to return to after a death; SetState leaves it unchanged while the current state is
    /// DEAD or DEATH_SPIN.
    /// </summary>
    CycleGameState mPrevState;
    
    /// <summary>
    /// NORMAL during obstacle runs, and MONSTER or BIGBOSS once a boss is placed; IsInMathState and
    /// the answer flow branch on it.
    /// </summary>
    CycleGamePlayMode mPlayMode;
    
    /// <summary>
    /// Difficulty settings in use, taken from a track's easy, medium, hard or hyper block.
    /// ResetGame nulls it so the next LoadObstacles picks it from the track again.
    /// </summary>
    CycleDifficultySettings mCurrentSettings;
    
    /// <summary>
    /// Themes a member does not own yet; ProcessUnlockNextTheme moves bought ones over to
    /// mUnlockedTrackList.
    /// </summary>
    List<CycleThemeData> mLockedTrackList = new List<CycleThemeData>();
    
    /// <summary>
    /// Themes that may be played. Callers of LoadTrack take its last element, so the order
    /// RandomizeThemes leaves decides the next theme.
    /// </summary>
    List<CycleThemeData> mUnlockedTrackList = new List<CycleThemeData>();
    
    /// <summary>
    /// Model distances queued in order. In NORMAL, passing the front one spawns the next set; after
    /// a monster is placed, the queue holds the single point where CONTENT_APPROACH starts braking.
    /// </summary>
    List<float> mNextObstacleDistance = new List<float>();

    float mGameStateTimer;
    
    /// <summary>
    /// Gap carried into the next LoadObstacles call. After a set is placed it holds that set's
    /// random gap plus its obstacle lengths, and callers overwrite it with 50 or
    /// _FirstObstacleDistance before a fresh start.
    /// </summary>
    float mLastObstacleDistance;
    
    float mTotalPlayingTime;
    
    /// <summary>
    /// Obstacle sets placed since the last boss; when it reaches _SetsBetweenContent, LoadObstacles
    /// places the next boss.
    /// </summary>
    int mObstacleSets;

    CycleMonster mMonster;

    /// <summary>
    /// Shared timer: seconds into a camera tween, a death spin or a respawn, and in CONTENT_DIALOG
    /// the seconds left before the dialog closes.
    /// </summary>
    float mTweenTime;

    UiLessonMB mLessonMenuUI;
    
    /// <summary>
    /// Index into mContent.pQuestionList, advanced after every answered question.
    /// </summary>
    int mCurrentQuestionNum;
	
    /// <summary>
    /// Questions to ask per round; InitialContentReady replaces it with the content manager's
    /// value.
    /// </summary>
    int mMinNumQuestionsPerRound = 10;
	
    CmInterface mCM;
	
    CmMCContent mContent;
	
    string mCurrentCycleID = string.Empty;
	
    string mCurrentAvatarID = string.Empty;
	
    UnityEngine.AssetBundle mAssets;
	
    /// <summary>
    /// Correct answers in the current content round. LoadContentFileReady resets it, and it chooses
    /// the mini boss reward tier.
    /// </summary>
    int mNumCorrectRound;
	
    /// <summary>
    /// Stored as float, together with mNumAttempts, so that pAccuracy divides without integer
    /// truncation.
    /// </summary>
    float mNumCorrect;
	
    float mNumAttempts;
	
    /// <summary>
    /// Bosses counted towards the next difficulty step. Only big boss endings add to it, and at
    /// HYPER difficulty the count stops.
    /// </summary>
    int mNumMonsters;
	
    /// <summary>
    /// Mini bosses beaten since the last big boss. When it is a positive multiple of
    /// _MonstersToLevelUp, the next boss placed is a big boss.
    /// </summary>
    int mNumMonstersPerLevel;

    /// <summary>
    /// Counts down in Update while the correct answer is shown; zero means nothing is being shown.
    /// </summary>
    float mCorrectAnswerDisplayTimer;
	
    bool mIsAnswerInputEnabled = true;
	
    /// <summary>
    /// Correct answers against the current monster or current math action, shown as a count out of
    /// _NumOfAnsReqForMonster.
    /// </summary>
    int mNumAnsweredCorrect;
	
    /// <summary>
    /// Correct answers summed over every math action of one big boss; it chooses that boss's reward
    /// tier.
    /// </summary>
    int mNumCorrectAnsForEntireBigBoss;

    /// <summary>
    /// When true, finishing the tutorial opens the lesson menu; otherwise it returns to the title
    /// through OnLevelReady.
    /// </summary>
    bool mTutorialFirstTime;
	
    int mTutorialStage;
	
    float mTutorialDistance;
	
    /// <summary>
    /// Index of the next tutorial obstacle prefab, wrapping around the stage's obstacle list.
    /// </summary>
    int mTutorialObstacle;
	
    /// <summary>
    /// Set on the first rapid fire and cleared by neither ResetGame nor ResetAllGameData, so the
    /// info panel shows once for the life of this object.
    /// </summary>
    bool mRapidFireInfoTriggered;
	
    bool mRapidFireInfoActive;

    bool mIsContentDisplayed;

    /// <summary>
    /// Counts RandomizeThemes calls. When it reaches the unlocked list size it wraps to 0, and that
    /// call reshuffles.
    /// </summary>
    int mRandIndex;

    /// <summary>
    /// Set when a big boss ends, so that the CONTENT_DIALOG state takes the unlock path instead of
    /// going straight to acceleration.
    /// </summary>
    bool mLevelUp;
	
    int mNumLevelsCompleted;
	
    /// <summary>
    /// Seconds left in AFTER_BOSS_WAIT; -1 means no countdown is running.
    /// </summary>
    float mBigBossAfterDeathDelayTimer = -1;

    /// <summary>
    /// Start-up gates polled by Update: store and monetization data start once the locale table is
    /// ready, and the cycle is set up once store data is ready.
    /// </summary>
    bool mWaitForLocale = true;
	
    bool mWaitForStoreData = true;

    UiCycleHUD mCycleHUD;
	
    UiCycleInventory mCycleInv;
	
    UiCycleInventoryMenu mCycleInvMenu;
	
    CycleLessonData mCurrCycleLessonData;
    
    CycleLessonData[] mCycleLessonData;
	
    CycleMonsterSettings mCurrMonsterSettings;
    
    CycleMonsterSettings[] mMonsterSettings;
	
    CycleThemeData mCurrTrackData;
	
    CycleThemeData mPrevTrackData;
	
    /// <summary>
    /// Polled by Update. Once the theme is ready and the lesson and monster data are loaded, the
    /// HUD countdown starts and the flag clears.
    /// </summary>
    bool mCanStartCountDown;
	
    /// <summary>
    /// Polled by Update. Once the city theme is ready, it is placed and StartTutorialStage runs
    /// again.
    /// </summary>
    bool mCanStartTutorial;
	
    /// <summary>
    /// Set when a big boss moves to a math action other than its first. While it is set, timers do
    /// not move the boss to its next action; StartContentQuick clears it.
    /// </summary>
    bool mWaitForMath;
	
    /// <summary>
    /// Marks a death caused by time running out during math, so that the respawn path ends the
    /// monster with ProcessGameOver(false) instead of resuming questions.
    /// </summary>
    bool mTimeUpTotalHealthLoss;
	
    /// <summary>
    /// While set, the next LoadObstacles call places a big boss after its set regardless of the
    /// counters, then clears the flag.
    /// </summary>
    bool mLoadBigBossCheatActive;
    
    /// <summary>
    /// Launch count stored per user; Start reads it and writes it back plus one.
    /// </summary>
    int mChartBoostDisplayCount;
    	
    /// <summary>
    /// Item ids that UpdateDefaultAwardedItems adds to the offline inventory when they are missing.
    /// </summary>
    public int[] _DefaultAwardedItems;
	
    /// <summary>
    /// Makes Update award the default items only once, on the first frame that store data is ready.
    /// </summary>
    bool mIsDefaultItemsAwarded;
	
    bool isAllTracksByedOut;

    /// <summary>
    /// Inactive boss instance waiting for LoadObstacles to place a copy of it; a non-null value
    /// also ends BOSS_LOADING.
    /// </summary>
    UnityEngine.GameObject mDynamicLoadedMonster;
	
    /// <summary>
    /// Tunnel prefab delivered by TransitionTrackLoadEventHandler; TRANSITION_THEME_LOAD waits for
    /// it.
    /// </summary>
    UnityEngine.GameObject mDynamicLoadedTransitionTheme;
    
    /// <summary>
    /// Inactive instance of the current theme's mini boss, which LoadMonsterDynamic copies when
    /// caching is on.
    /// </summary>
    UnityEngine.GameObject mCachedMonster;
	
    /// <summary>
    /// Inactive instance of the current theme's big boss, used in the same way as mCachedMonster.
    /// </summary>
    UnityEngine.GameObject mCachedBigBoss;
	
    /// <summary>
    /// Receiver handed to the inventory UI when it loads; hiding the inventory clears it.
    /// </summary>
    UnityEngine.GameObject mInventoryMsgObject;
	
    public LocaleString _GuestPlayerName;
	
    /// <summary>
    /// Object that receives ReLoginStatus true or false when the re-login chain ends.
    /// </summary>
    UnityEngine.GameObject mCheckValidTokenMsgObject = null;
    
    public bool pHighscoreNavigateFromRewards;

    /// <summary>
    /// True once CycleObjectLoaded has built and set up the cycle controller.
    /// </summary>
    bool mCycleReady;
    
    [System.NonSerialized]
    public bool _IsLowEndDevice;
	
    /// <summary>
    /// Avatar instance from CharObjectLoaded, which CycleObjectLoaded attaches to the cycle.
    /// </summary>
    UnityEngine.GameObject mCurrentCharacter = null;
	
    /// <summary>
    /// Setting it stores the id under the CYCLE key, so InitialSetupCycle restores it on the next
    /// launch.
    /// </summary>
    public string pCurrentCycleID
    {
        get { return mCurrentCycleID; }
        set
        {
            mCurrentCycleID = value;
            UnityEngine.PlayerPrefs.SetString("CYCLE", mCurrentCycleID);
        }
    }
	
    /// <summary>
    /// Setting it stores the id under the AVATAR key, which InitialSetupCycle reads back on the
    /// next launch.
    /// </summary>
    public string pCurrentAvatarID
    {
        get { return mCurrentAvatarID; }
        set
        {
            mCurrentAvatarID = value;
            UnityEngine.PlayerPrefs.SetString("AVATAR", mCurrentAvatarID);
        }
    }	

    public static CycleGameManager pInstance
    {
        get { return mInstance; }
    }
	
    public CycleGameState CurrentState
    {
        get { return mState; }
    }

    public bool pRapidFireInfoActive
    {
        get { return mRapidFireInfoActive; }
    }
    
    public int pNumLevelsCompleted
    {
        get { return mNumLevelsCompleted; }
    }

    public CycleLessonData pCurrCycleLessonData
    {
        get { return mCurrCycleLessonData; }
    }

    public UnityEngine.GameObject pCheckValidTokenMsgObject
    {
        get { return mCheckValidTokenMsgObject; }
        set { mCheckValidTokenMsgObject = value; }
    }

    public bool pCycleReady
    {
        get { return mCycleReady; }
    }

    /// <summary>
    /// Percentage of correct answers this run. 7 correct out of 10 attempts gives 70, and with no
    /// attempts it returns 0 instead of dividing by zero.
    /// </summary>
    public float pAccuracy
    {
        get
        {
            return mNumAttempts > 0 ? 100 * (mNumCorrect / mNumAttempts) : 0;
        }
    }

    /// <summary>
    /// Registers the singleton in Awake, which Unity runs before any Start, so other components can
    /// reach pInstance from their own Start.
    /// </summary>
    private void Awake()
    {
        mInstance = this;

        ProductConfig.Init();
    }

    // Use this for initialization
    void Start()
    {
        // Start's order matters: the intro and HUD are fetched before ResetGame, which uses both,
        // and the title UI must be assigned, since the sound and analytics steps read it.
        mCycleIntro = GetComponent<CycleIntro>();

        mCycleHUD = _HUDObject.GetComponent<UiCycleHUD>();

        // The big boss end dialog is created from its prefab here and given a reference back to
        // this manager.
        UnityEngine.GameObject bigBossEndDB = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(_BigBossEndDBPrefab);
        _UiBigBossEndDB = bigBossEndDB.GetComponent<UiBigBossEndDB>();
       
        _UiBigBossEndDB._CycleGameMgr = this;
        
        /// Initialize list of items in store
        
        ItemsInStoreData.Load(STORE_ID, null);

        /// Initialize flurry with the flurry api key to begin logging
        /// it should be done once only at the start of the game
        /// NOTE: NO OTHER METHODS of flurry should be called before this
        
            if (_UiTitle._UseAmazonLinkForMoreGames)
            AnalyticAgent.StartSession(AMAZON_FLURRY_API_KEY); 
        else if (_UiTitle._UseNookLinkForMoreGames)
            AnalyticAgent.StartSession(NOOK_FLURRY_API_KEY); 
        else
           AnalyticAgent.StartSession(GOOGLE_FLURRY_API_KEY);

        /// Mute sounds based on the last settings
        if (UserInfo.pInstance != null && UserInfo.pInstance.UserID != null)
        {
            // Sound settings are stored as the strings that bool.ToString writes, per user when a
            // user id exists and under plain keys otherwise. A missing key reads as true, so a
            // first launch starts with sound on and the Mute calls receive false.
            _UiTitle._UiCycleOptions.MuteSFXs(!bool.Parse(UnityEngine.PlayerPrefs.GetString(UserInfo.pInstance.UserID + "SFXOn", true.ToString())));
            _UiTitle._UiCycleOptions.MuteSounds(!bool.Parse(UnityEngine.PlayerPrefs.GetString(UserInfo.pInstance.UserID + "MusicOn", true.ToString())));
        }
        else
        {
            _UiTitle._UiCycleOptions.MuteSFXs(!bool.Parse(UnityEngine.PlayerPrefs.GetString("SFXOn", true.ToString())));
            _UiTitle._UiCycleOptions.MuteSounds(!bool.Parse(UnityEngine.PlayerPrefs.GetString("MusicOn", true.ToString())));
        }

        // Registers for touch callbacks, passing 5 through to TouchManager as given.
        TouchManager.AddListener(this, 5);

        // ResetGame builds _TrackList[0] here. The cycle controller does not exist yet, so its
        // setup in ResetGame is skipped and CycleObjectLoaded repeats it later.
        ResetGame();
        
        // When the ad event listener exists, this object is added to its message list.
        ChartBoostWrapper.Init(_ChartBoostAppID, _ChartBoostAppSignature);
        if (ChartBoostEventListener.pInstance != null)
        {
            ChartBoostEventListener.pInstance.AddToMsglist(gameObject);
        }
        
        if (UserInfo.pInstance != null && UserInfo.pInstance.UserID != null)
        {
            // The launch count is read, the interstitial requested, and the count written back
            // plus one, under a per-user key when a user is known.
            mChartBoostDisplayCount = UnityEngine.PlayerPrefs.GetInt(UserInfo.pInstance.UserID + "CHART_BOOST_COUNT", 0);
            LoadChartBoostInterstitial();
            UnityEngine.PlayerPrefs.SetInt(UserInfo.pInstance.UserID + "CHART_BOOST_COUNT", ++mChartBoostDisplayCount);
        }
        else
        {
            mChartBoostDisplayCount = UnityEngine.PlayerPrefs.GetInt("CHART_BOOST_COUNT", 0);
            LoadChartBoostInterstitial();
            UnityEngine.PlayerPrefs.SetInt("CHART_BOOST_COUNT", ++mChartBoostDisplayCount);
        }
        // Requests the monster and lesson XML; the countdown check in Update waits for the arrays
        // their handlers fill.
        InitMonsterSettings();

        Money.InitDefault();

        _IsLowEndDevice = IsLowEndDevice();

        UnityEngine.Application.targetFrameRate = 60;

        // Update polls the locale table from the first frame on.
        mWaitForLocale = true;
    }

    /// <summary>
    /// applies the last setting regarding weapon selection 
    /// and instantiate ramp and riders
    /// called after into screen has done
    /// </summary>
    void InitialSetupCycle()
    {
        //Load cycle settings
        mCurrentCycleID = UnityEngine.PlayerPrefs.GetString("CYCLE");
        mCurrentAvatarID = UnityEngine.PlayerPrefs.GetString("AVATAR");

        // With no saved choice, the first rider and the first character in the store settings
        // become the defaults and are saved through the properties.
        if (mCurrentCycleID == null || mCurrentCycleID == string.Empty)
        {
            pCurrentCycleID = PSSlideStoreData.pSlideStoreSettings.riderDataList[0].itemId;
        }

        if (mCurrentAvatarID == null || mCurrentAvatarID == string.Empty)
        {
            pCurrentAvatarID = PSSlideStoreData.pSlideStoreSettings.characterDataList[0].itemId;
        }
        // Only the character bundle is requested here. CharObjectLoaded requests the cycle once
        // the character exists, so the avatar is ready when the cycle is built; each bundle path
        // is RS_DATA/ plus the prefab name plus .unity3d, with an asset of the same name inside.
        string characterId = IAPManager.pInstance.GetInventoryPrefabName(mCurrentAvatarID);
        RsResourceManager.LoadAssetFromBundle("RS_DATA/" + characterId + ".unity3d", characterId, CharObjectLoaded, typeof(UnityEngine.GameObject));
    }

    /// <summary>
    /// On a load error only a log line is written, so no cycle is built and pCycleReady stays
    /// false.
    /// </summary>
    public void CharObjectLoaded(string inURL, RsResourceLoadEvent inEvent, float inProgress, System.Object inFile)
    {
        if (inEvent == RsResourceLoadEvent.COMPLETE)
        {
            mCurrentCharacter = (UnityEngine.GameObject)UnityEngine.Object.Instantiate((UnityEngine.GameObject)inFile);
            string cycleID = IAPManager.pInstance.GetInventoryPrefabName(mCurrentCycleID);
            RsResourceManager.LoadAssetFromBundle("RS_DATA/" + cycleID + ".unity3d", cycleID, CycleObjectLoaded, typeof(UnityEngine.GameObject));
        }
        else if (inEvent == RsResourceLoadEvent.ERROR)
        {
            UnityEngine.Debug.Log("Char Failed to load store asset data");
        }
    }

    /// <summary>
    /// Builds the new cycle from the loaded prefab, replaces any earlier controller, attaches the
    /// avatar loaded before it and puts the cycle at the start of the track.
    /// </summary>
    public void CycleObjectLoaded(string inURL, RsResourceLoadEvent inEvent, float inProgress, System.Object inFile)
    {
        if (inEvent == RsResourceLoadEvent.COMPLETE)
        {
            if (_CycleController != null)
            {
                // The old cycle is detached before Destroy, which completes only later in the
                // frame, so it does not linger under its parent until then.
                _CycleController.transform.parent = null;
                UnityEngine.Object.Destroy(_CycleController.gameObject);
            }

            UnityEngine.GameObject cycle = (UnityEngine.GameObject)UnityEngine.Object.Instantiate((UnityEngine.GameObject)inFile);
            _CycleController = cycle.GetComponent<CycleController>();

            // Start is called directly so that the controller's own setup has run before
            // ResetCycleController and UpdateWeapons use it in this same frame.
            _CycleController.Start();

            // The same avatar instance serves as both the Hi and the Lo avatar.
            _CycleController._AvatarHi = mCurrentCharacter;

            _CycleController._AvatarLo = mCurrentCharacter;

            // ResetCycleController reads _TrackList[0], which ResetGame created in Start.
            ResetCycleController();
            _CycleController.UpdateWeapons();

            mCycleReady = true;
        }
        else if (inEvent == RsResourceLoadEvent.ERROR)
        {
            UtDebug.Log("Rider Failed to load store asset data");
        }
    }

    void LoadInventoryResource()
    {
        // _InventoryURL must have at least three '/'-separated parts: the first two form the
        // bundle path and the third is the asset name.
        string[] cItemStrs = _InventoryURL.Split('/');
        RsResourceManager.LoadAssetFromBundle(cItemStrs[0] + "/" + cItemStrs[1], cItemStrs[2], InventoryLoadEventHandler, typeof(UnityEngine.GameObject));
    }

    /// <summary>
    /// Only the COMPLETE event is handled; on an error the inventory simply does not appear.
    /// </summary>
    void InventoryLoadEventHandler(string inURL, RsResourceLoadEvent inEvent, float inProgress, System.Object inObject)
    {
        if (inEvent == RsResourceLoadEvent.COMPLETE)
        {
            UnityEngine.GameObject inv = (UnityEngine.GameObject)inObject;
            UnityEngine.GameObject inventory = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(inv);
            mCycleInv = inventory.GetComponent<UiCycleInventory>();
            mCycleInvMenu = inventory.GetComponent<UiCycleInventoryMenu>();
            // The inventory menu receives the current cycle controller, and the inventory the
            // receiver saved by ShowInventory.
            mCycleInvMenu.pCycleController = _CycleController;
            mCycleInv.SetVisibility(true);
            mCycleInv._MessageObject = mInventoryMsgObject;
        }
    }

    /// <summary>
    /// add to inventory any item for which price is 0
    /// because they are free items
    /// </summary>
    public void UpdateDefaultAwardedItems()
    {
        // Each item is looked up first, so calling this again adds nothing twice. Update calls it
        // once store data is ready, and InitUserBasedPersistanceData calls it after reloading the
        // inventory.
        for (int i = 0; i < _DefaultAwardedItems.Length; ++i)
        {
            if (CommonInventoryDataOffline.pInstance.FindItem(_DefaultAwardedItems[i]) == null)
            {
                CommonInventoryDataOffline.pInstance.AddItem(_DefaultAwardedItems[i], true);
            }
        }

        // The four store lists are handled alike: an entry priced 0 and not yet purchased is
        // recorded as purchased.
        for (int i = 0; i < PSSlideStoreData.pSlideStoreSettings.characterDataList.Length; ++i)
        {
            if (PSSlideStoreData.pSlideStoreSettings.characterDataList[i].price == 0 &&
                !CommonInventoryDataOffline.pInstance.IsItemPurchased(PSSlideStoreData.pSlideStoreSettings.characterDataList[i].itemId))
            {
                CommonInventoryDataOffline.AddPurchasedItem(PSSlideStoreData.pSlideStoreSettings.characterDataList[i].itemId);
            }
        }

        for (int i = 0; i < PSSlideStoreData.pSlideStoreSettings.riderDataList.Length; ++i)
        {
            if (PSSlideStoreData.pSlideStoreSettings.riderDataList[i].price == 0 &&
                !CommonInventoryDataOffline.pInstance.IsItemPurchased(PSSlideStoreData.pSlideStoreSettings.riderDataList[i].itemId))
            {
                CommonInventoryDataOffline.AddPurchasedItem(PSSlideStoreData.pSlideStoreSettings.riderDataList[i].itemId);
            }
        }

        for (int i = 0; i < PSSlideStoreData.pSlideStoreSettings.themeDataList.Length; ++i)
        {
            if (PSSlideStoreData.pSlideStoreSettings.themeDataList[i].price == 0 &&
                !CommonInventoryDataOffline.pInstance.IsItemPurchased(PSSlideStoreData.pSlideStoreSettings.themeDataList[i].itemId))
            {
                CommonInventoryDataOffline.AddPurchasedItem(PSSlideStoreData.pSlideStoreSettings.themeDataList[i].itemId);
            }
        }

        for (int i = 0; i < PSSlideStoreData.pSlideStoreSettings.contentDataList.Length; ++i)
        {
            if (PSSlideStoreData.pSlideStoreSettings.contentDataList[i].price == 0 &&
                !CommonInventoryDataOffline.pInstance.IsItemPurchased(PSSlideStoreData.pSlideStoreSettings.contentDataList[i].itemId))
            {
                CommonInventoryDataOffline.AddPurchasedItem(PSSlideStoreData.pSlideStoreSettings.contentDataList[i].itemId);
            }
        }
    }

    /// <summary>
    /// whenever user is changed we need to reinitialize his
    /// offline persistant datas accordingly
    /// </summary>
    public void InitUserBasedPersistanceData()
    {
        // Product and inventory data are reloaded first, so default items go into the new user's
        // inventory; then the cycle controller restarts and reads its weapons again from that
        // data.
        ProductData.ReInit();
        CommonInventoryDataOffline.ReInit();
       
        UpdateDefaultAwardedItems();
       
        PairData.ReInit();

        // Needs _CycleController, which CycleObjectLoaded creates.
        _CycleController.ReStart();
        _CycleController.UpdateWeapons();

        if (UiThemesInventoryMenu.pInstance != null)
        {
            UiThemesInventoryMenu.pInstance.ReStart();
        }

    }

    public void LoadChartBoostInterstitial()
    {
        // Runs only outside the editor with some network; _IsChartBoostShown then stays true until
        // the failure or finish handler below clears it.
        if (!UnityEngine.Application.isEditor && UnityEngine.Application.internetReachability != UnityEngine.NetworkReachability.NotReachable)
        {
            _IsChartBoostShown = true;
            ChartBoostWrapper.LoadInterstitial(null);
        }
    }

    void WaitForChartBoostPopUp()
    {
        if (_UiTitle != null)
        {
            // Blocks input on the title screen while the interstitial is pending.
            _UiTitle.SetInteractive(false);
        }
    }

    /// <summary>
    /// Clears the flag that LoadChartBoostInterstitial set, once the interstitial fails to load.
    /// </summary>
    void DidFailToLoadInterstitial()
    {
        _IsChartBoostShown = false;
    }
    
    /// <summary>
    /// Clears the same flag once the interstitial has finished.
    /// </summary>
    void DidFinishInterstitial()
    {
        _IsChartBoostShown = false;
    }

    /// <summary>
    /// Returns to the menu state: tears down tracks, obstacles and the monster, rebuilds the start
    /// piece, puts the cycle at its start and restarts the menu music.
    /// </summary>
    public override void ResetGame()
    {
        base.ResetGame();

        // Stops the HUD and timer sound pools so that sounds from the ended run do not carry into
        // the menu.
        SnChannel.StopPool("HUD_Pool");
        SnChannel.StopPool("SFX_Time");

        _HUDObject.SendMessage("Slide", false);

        // Bundles are unloaded while mCurrentSettings and mCurrTrackData still hold the last run's
        // values, since GetCurrMonsterSettings matches on both; both are cleared further down.
        UnLoadMonsterBundles(CycleMonsterType.MINI_BOSS);
        UnLoadMonsterBundles(CycleMonsterType.BIG_BOSS);

        UiCursorManager.SetAutoHide(false);

        _TutorialMode = false;

        // mCurrentSettings is nulled so that the next LoadObstacles chooses settings for the
        // lesson's gameplay level.
        SetState(CycleGameState.NORMAL);
        mCurrentSettings = null;

        // The locked and unlocked theme lists are rebuilt on each reset, so purchases made in the
        // meantime count.
        InitLockedUnlockedTracks();

        mCycleIntro.Reset();

        DestroyAllTracks();

        _TotalDistance = 0;
        mTotalPlayingTime = 0;
        mObstacleSets = 0;
        mRandIndex = 0;
        mLevelUp = false;
        mNumLevelsCompleted = 0;

        DestroyAllObstacles();

        // The first set after a reset gets _FirstObstacleDistance on top of its random gap.
        mLastObstacleDistance = _FirstObstacleDistance;

        mNextObstacleDistance.Clear();

        mIsAnswerInputEnabled = true;
        mCorrectAnswerDisplayTimer = 0;

        if (mMonster)
        {
            UnityEngine.Object.Destroy(mMonster.gameObject);
            mMonster = null;
        }

        // A pending boss that has not been placed is only dropped here, not destroyed.
        mDynamicLoadedMonster = null;
        mNumMonsters = 0;
        mNumMonstersPerLevel = 0;


        _UiEndMonsterDB.SetVisibility(false);
        _UiBigBossEndDB.SetVisibility(false);
        _UiUnlocked.SetVisibility(false);

        // Setup Track
        UnityEngine.Transform track = ((UnityEngine.GameObject)UnityEngine.Object.Instantiate(_TrackStart)).transform;
        // The fresh start piece becomes _TrackList[0], since DestroyAllTracks above emptied the
        // list.
        CycleTrack curTheme = track.GetComponent<CycleTrack>();

        _TrackList.Add(curTheme);
        // Start is called directly so that the piece's spline exists before the cycle is put on it
        // below.
        curTheme.Start();

        
        // Setup CycleController
        if (_CycleController != null)
        {
            // On the first call from Start the cycle does not exist yet, so this block is skipped
            // and CycleObjectLoaded does the same setup through ResetCycleController.
            _CycleController._AllowInput = false;
            _CycleController._AllowFiring = true;
            _CycleController.SetSpeed(0);

            _CycleController.SetSpline(curTheme.mSpline);
            _CycleController.SetPosOnSpline(0);

            _CycleController.Setup();

            _CycleController._NumBlasts = _InitBlasts;
        }

        if (_MenuMusic != null)
        {
            SnChannel.Play(_MenuMusic, "Music_Pool", true);
        }

        _HUDObject.SendMessage("SetBlasts", _InitBlasts);

        mNumAttempts = 0;
        mNumCorrect = 0;

        mWaitForMath = false;

        mBigBossAfterDeathDelayTimer = -1f;

        mTimeUpTotalHealthLoss = false;
        
        mLoadBigBossCheatActive = false;

        _IsTransitionTrackLoaded = false;

        mCycleHUD._InGameState = false;

        // The theme data is unloaded last, after the tracks that used it were destroyed, and
        // UnloadUnusedAssets then frees whatever nothing references.
        if (mCurrTrackData != null)
        {
            mCurrTrackData.UnLoad();
            mCurrTrackData = null;
        }

        UnityEngine.Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Members get every owned theme unlocked and the rest locked. Others get only theme 0 and an
    /// empty locked list, so ProcessUnlockNextTheme finds nothing for them.
    /// </summary>
    void InitLockedUnlockedTracks()
    {
        mUnlockedTrackList.Clear();
        mLockedTrackList.Clear();

        if (SubscriptionInfo.pIsMember)
        {                       
            for (int i = 0; i < _TrackPieceData.Length; ++i)
            {
                if (CommonInventoryDataOffline.pInstance.FindItem(_TrackPieceData[i]._InventoryID) != null)
                {
                    mUnlockedTrackList.Add(_TrackPieceData[i]);
                }
                else
                {
                    mLockedTrackList.Add(_TrackPieceData[i]);
                }
            }
        }
        else
        {
            mUnlockedTrackList.Add(_TrackPieceData[0]);
        }

        // Both lists are shuffled, so the order of owned themes changes from run to run.
        CycleShuffle(mUnlockedTrackList);
        CycleShuffle(mLockedTrackList);
    }
	
    /// <summary>
    /// True when at least one theme is not purchased; the inventory id is compared as a string.
    /// </summary>
    public bool isAnyTracksTobuy()
    {
        for (int i = 0; i < _TrackPieceData.Length; ++i)
        {
            if (!CommonInventoryDataOffline.pInstance.IsItemPurchased("" + _TrackPieceData[i]._InventoryID))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns null for an index at or past the end of _TrackPieceData.
    /// </summary>
    public CycleThemeData GetThemeData(int index)
    {
        if (_TrackPieceData.Length > index)
        {
            return _TrackPieceData[index];
        }
        else
        {
            return null;
        }
    }
	
    /// <summary>
    /// Makes Count swaps of two randomly chosen positions, skipping a swap when both picks are the
    /// same; an empty or one-item list is left as it is.
    /// </summary>
    public void CycleShuffle<TYPE>(List<TYPE> inList)
    {
        for (int v = 0; v < inList.Count; ++v)
        {
            int randIndex = UnityEngine.Random.Range(0, inList.Count);
            int randIndex2 = UnityEngine.Random.Range(0, inList.Count);
            if (randIndex != randIndex2)
            {
                TYPE t = inList[randIndex];
                inList[randIndex] = inList[randIndex2];
                inList[randIndex2] = t;
            }
        }
    }

    /// <summary>
    /// Called when returning to the title: restarts the menu music, requests any XML settings still
    /// missing, and shows the title with its message state cleared.
    /// </summary>
    public override void OnLevelReady()
    {        
        if (_MenuMusic != null)
        {
            SnChannel.Play(_MenuMusic, "Music_Pool", true);
        }

        InitMonsterSettings();

        _UiTitle.enabled = true;
        _UiTitle.SetVisibility(true);
    
        UiTitle.mMsgShown = false;
        UiTitle.mMsgDelay = 0;
    }

    /// <summary>
    /// The first play goes to the tutorial, which opens the lesson menu when it ends; later plays
    /// open the lesson menu directly.
    /// </summary>
    public void PlayGame()
    {
        if (ProductData.TutorialComplete("BlasterCycle") == true)
        {
            _LessonMenu.Show();
        }
        else
        {
            StartTutorial(_LessonMenu, true);
        }
    }

    /// <summary>
    /// Sets up the tutorial state and shows stage 0's text; the stage itself begins only when
    /// StartTutorialStage is called.
    /// </summary>
    public void StartTutorial(UiLessonMB lessonMenu, bool firstTime)
    {
        mLessonMenuUI = lessonMenu;

        mTutorialFirstTime = firstTime;

        _TutorialMode = true;
        mTutorialStage = 0;
        mTutorialDistance = 0;

        // Tutorial stages carry their own difficulty settings, so LoadObstacles does not take
        // settings from the track while they are set.
        mCurrentSettings = _TutorialStages[0]._Settings;

        _HUDObject.SendMessage("UpdateHealth", -20);

        mLessonMenuUI.FindItem("BackBtn").SetVisibility(true);

        _UiTutorialDB.Show(StringTable.GetStringData(_TutorialStages[0]._DescriptionID, _TutorialStages[0]._Description), _TutorialStages[0]._UiItem, _TutorialStages[0]._FlashItems);
    }

    /// <summary>
    /// Works in three cases. With no theme loaded it loads the city theme and leaves the rest to
    /// Update; with a theme still loading it only sets that flag; with a ready theme it places the
    /// stage's two obstacle sets.
    /// </summary>
    public void StartTutorialStage()
    {
        _UiTutorialDB.Show(false);

        // The skip button shows only for stages after the first and before the last, which keeps
        // SkipTutorial's stage + 1 inside _TutorialStages.
        if (mCycleHUD != null && mTutorialStage > 0 && mTutorialStage < (_TutorialStages.Length - 1))
        {
            mCycleHUD.ShowTutorialSkip(true);
        }

        if (mCurrTrackData == null)
        {
            // No callback is passed, because Update places the city piece itself through
            // mCanStartTutorial once it is ready.
            for (int i = 0; i < _TrackPieceData.Length; ++i)
            {
                if (_TrackPieceData[i]._Theme == CycleThemes.CITY)
                {
                    mCanStartTutorial = true;
                    LoadTrack(_TrackPieceData[i], null);
                }
            }
        }
        else if (!mCurrTrackData.pIsReady)
        {
            mCanStartTutorial = true;
        }
        else
        {
            mCurrentSettings = _TutorialStages[mTutorialStage]._Settings;
            mTutorialDistance = 0;
            mTutorialObstacle = 0;
            mNextObstacleDistance.Clear();

            // First Obstacle
            mLastObstacleDistance = 50f;
            // Each call adds a random gap and then leaves mLastObstacleDistance holding that gap
            // plus the set's length, so adding 50 before the second call starts the second set 50
            // units plus its own gap after the end of the first.
            LoadObstacles(false);

            // Second Obstacle
            mLastObstacleDistance += 50f;
            LoadObstacles(false);

            // Stage 0 opens the countdown; the last stage records the tutorial as done and resets
            // instead of playing.
            if (mTutorialStage == 0)
            {
                mLessonMenuUI.FindItem("BackBtn").SetVisibility(false);
                mCanStartCountDown = true;
            }
            else if (mTutorialStage == _TutorialStages.Length - 1)
            {
                ProductData.AddTutorial("BlasterCycle");

                // ResetGame clears _TutorialMode and unloads the theme, so the next play starts
                // from the lesson menu flow.
                ResetGame();

                _HUDObject.SendMessage("Restart");


                if (mTutorialFirstTime)
                {
                    mLessonMenuUI.Show();
                }
                else
                {
                    OnLevelReady();
                }
            }
        }
    }

    /// <summary>
    /// Puts the cycle at the start of _TrackList[0]'s spline, stopped and unable to steer but able
    /// to fire, with the initial blast count, and attaches the avatar.
    /// </summary>
    public void ResetCycleController()
    {
        // Setup Track
        CycleTrack curTheme = _TrackList[0];

        // Setup CycleController

        _CycleController.SetSpline(curTheme.mSpline);
        _CycleController._AllowInput = false;
        _CycleController._AllowFiring = true;
        _CycleController.SetSpeed(0);

        _CycleController.SetPosOnSpline(0);

        _CycleController.Setup();

        _CycleController._NumBlasts = _InitBlasts;

        _CycleController.AttachAvatar();
    }
    
    public void OnLessonMenuClose(UiLessonMB menu)
    {
        _UiTutorialDB.ControlVisibility(false);
        menu.SetVisibility(false);

        _UiTitle.enabled = true;
    }

    /// <summary>
    /// Starts a run for the chosen lesson: content loading begins, the themes are reordered, the
    /// last unlocked theme is loaded, and Update starts the countdown once everything is ready.
    /// </summary>
    public void OnLessonMenuDone(UiLessonMB menu)
    {
        mLessonMenuUI = menu;

        if (mLessonMenuUI != null)
        {
            mLessonMenuUI._WaitUI.SetVisibility(false);
        }

        UnityEngine.Input.ResetInputAxes();

        SetUpContent();

        if (mUnlockedTrackList.Count == 0)
        {
            UtDebug.LogError("mUnlockedTrackList.Count == 0");
        }
        // With unlocked themes [A, B, C], RandomizeThemes(false) moves C to the front and may
        // shuffle the rest, giving for example [C, B, A], and LoadTrack then takes A.
        RandomizeThemes(false);

        LoadTrack(mUnlockedTrackList[mUnlockedTrackList.Count - 1], SetUpFirstTrack);

        mCanStartCountDown = true;

        _HUDObject.SendMessage("StartLoading");
    }

    /// <summary>
    /// Keeps the content bundle for question and answer images, then starts the content manager.
    /// </summary>
    public void AssetBundleReady(string inURL, RsResourceLoadEvent inEvent, float inProgress, System.Object inFile)
    {
        if (inEvent == RsResourceLoadEvent.COMPLETE)
        {
            mAssets = (UnityEngine.AssetBundle)inFile;

            InitializeContent();
        }
        else if (inEvent == RsResourceLoadEvent.ERROR)
        {
            UtDebug.LogError("Level content assest bundle could not be loaded from the given url : " + inURL);
        }
    }

    void SetUpContent()
    {
        // Without a lesson picked in the menu, a fixed multiplication lesson with 10 questions is
        // used; a lesson from the menu whose question count is 0 gets 10.
        if (!CmLessonData.pSetByLessonMenu)
        {
            CmLessonData.pContentFile = "TbBtCaptures.xml";
            CmLessonData.pContentTableName = "tnLessonsMultiplyL1";
            CmLessonData.pAssetBundleName = "LessonsMultiply.unity3d";
            CmLessonData.pMinQuestionsPerRound = 10;
            mMinNumQuestionsPerRound = 10;
        }
        else
        {
            if (CmLessonData.pMinQuestionsPerRound == 0)
            {
                CmLessonData.pMinQuestionsPerRound = 10;
            }
        }

        // The literal string "null" as the bundle name means the lesson has no asset bundle, so
        // content starts at once with mAssets null.
        if (CmLessonData.pAssetBundleName == "null")
        {
            mAssets = null;

            InitializeContent();

        }
        else
        {
            string bundleURL = "RS_CONTENT/Assets/" + CmLessonData.pAssetBundleName;

            RsResourceManager.Load(bundleURL, AssetBundleReady);
        }
    }

    /// <summary>
    /// The content manager calls back by method name on this game object: InitialContentReady
    /// first, then LoadContentFileReady after LoadContent.
    /// </summary>
    protected virtual void InitializeContent()
    {
        mCM = new CmInterface();

        mCM.InitCM(gameObject, "InitialContentReady");
    }

    protected virtual void InitialContentReady()
    {
        mMinNumQuestionsPerRound = mCM.GetMinQuestionsPerRound();

        LoadContent();
    }

    protected virtual void LoadContent()
    {
        // mContent stays null while the file loads, so CONTENT_SLOWING and CONTENT_WAITING hold
        // questions back until LoadContentFileReady fills it.
        mContent = null;

        mCM.LoadContentFile("LoadContentFileReady");
    }

    protected virtual void LoadContentFileReady()
    {
        // Asks for a multiple-choice set of mMinNumQuestionsPerRound questions with 3 distractors
        // each; 128x128 is the image key that DisplayQuestion and DisplayCorrectAnswer read.
        string[] displayAreaDisplays = new string[] { "128x128" };
        string[] questionDispKeys = new string[] { "Host" };

        Dictionary<string, System.Object> extraParams = new Dictionary<string, System.Object>();
        extraParams.Add("NumDistract", 3);
		
        mContent = mCM.GetContent<CmMCContent>(mMinNumQuestionsPerRound , true, "MCContentTraditional", questionDispKeys, displayAreaDisplays, extraParams);
        // A new question set restarts the question index and the round score.
        mCurrentQuestionNum = 0;
        mNumCorrectRound = 0;

        mCM.BeginRound();
    }

    /// <summary>
    /// Runs when the HUD countdown starts: plays the intro, places the opening obstacle sets,
    /// caches the bosses of this theme and starts the theme's music from _TrackList[1].
    /// </summary>
    public void OnStartCountDown()
    {
        mCycleIntro.StartIntro();

        // With firstTime set, this set is placed on _TrackList[1], the theme piece after the start
        // piece.
        LoadObstacles(true);

        // The second set is placed only if the first call left the state at NORMAL; a requested or
        // placed boss changes it.
        if (mState == CycleGameState.NORMAL)
        {
            // Second Obstacle
            mLastObstacleDistance += _FirstObstacleDistance;
            LoadObstacles(true);
        }

        CacheMonsterObjects();

        if (_TrackList[1] != null && _TrackList[1]._TrackMusic != null)
        {
            SnChannel.Play(_TrackList[1]._TrackMusic, "Music_Pool", true);
        }
    }

    /// <summary>
    /// Speed comes from mCurrentSettings, which the first LoadObstacles call took from the theme
    /// piece.
    /// </summary>
    public override void OnStartGame()
    {
        base.OnStartGame();

        mCycleHUD._InGameState = true;

        UiCursorManager.SetAutoHide(true);
        UiCursorManager.SetHoverAutoHide(true);
        UiCursorManager.pCursorManager.mHideCursorTimer = 0;
       
        _CycleController.SetSpeed(mCurrentSettings._CycleSpeed);
        _CycleController.StartGame();

        // _TotalDistance starts at the cycle's spline position so that model distances and spline
        // positions match at the start.
        _TotalDistance = _CycleController.CurrentPos;

        if (_CycleGoSound != null)
        {
            SnChannel.Play(_CycleGoSound, "SFX_Pool", true);
        }

        _HUDObject.SendMessage("RemoveQuestionText", null, UnityEngine.SendMessageOptions.DontRequireReceiver);
        _HUDObject.SendMessage("RemoveQuestionTexture", null, UnityEngine.SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Old cached instances are destroyed first. New ones arrive later through the load handlers,
    /// and until they do, LoadMonsterDynamic loads on demand.
    /// </summary>
    public void CacheMonsterObjects()
    {
        if (mCachedBigBoss != null)
        {
            UnityEngine.Object.Destroy(mCachedBigBoss);
        }

        if (mCachedMonster != null)
        {
            UnityEngine.Object.Destroy(mCachedMonster);
        }

        mCachedBigBoss = null;
        mCachedMonster = null;

        if (_CacheMonsterInstances == true)
        {
            // Both calls overwrite mCurrMonsterSettings, which ends up holding the mini boss
            // settings; LoadMonsterDynamic looks up the right ones again before use.
            CacheMonster(CycleMonsterType.BIG_BOSS);
            CacheMonster(CycleMonsterType.MINI_BOSS);
        }
    }

    /// <summary>
    /// Replays with the same theme. Unlike OnLessonMenuDone it does not reorder themes, and
    /// LoadTrack reuses mCurrTrackData, calling SetUpFirstTrack at once when it is ready.
    /// </summary>
    public void RestartGame()
    {
        ResetAllGameData();
       

        mCycleIntro.Reset();

        SetUpContent();

        LoadTrack(mCurrTrackData, SetUpFirstTrack);

        mCanStartCountDown = true;

        CacheMonsterObjects();
    }

    /// <summary>
    /// A lighter form of ResetGame for replays: it keeps the theme data, boss bundles, music and
    /// mCurrentSettings, so a restarted run carries on with the settings last in use.
    /// </summary>
    public void ResetAllGameData()
    {
        base.ResetGame();

        UiCursorManager.SetAutoHide(false);
       
        // Written directly rather than through SetState, so mPrevState keeps its old value.
        mState = CycleGameState.NORMAL;


        DestroyAllTracks();

        _TotalDistance = 0;
        mTotalPlayingTime = 0;
        mObstacleSets = 0;
        mRandIndex = 0;
        mLevelUp = false;
        mNumLevelsCompleted = 0;

        DestroyAllObstacles();

        mLastObstacleDistance = _FirstObstacleDistance;

        mNextObstacleDistance.Clear();

        mIsAnswerInputEnabled = true;
        mCorrectAnswerDisplayTimer = 0;

        if (mMonster)
        {
            UnityEngine.Object.Destroy(mMonster.gameObject);
            mMonster = null;
        }

        mNumMonsters = 0;
        mNumMonstersPerLevel = 0;


        _UiEndMonsterDB.SetVisibility(false);
        _UiBigBossEndDB.SetVisibility(false);

        // Setup Track
        UnityEngine.Transform track = ((UnityEngine.GameObject)UnityEngine.Object.Instantiate(_TrackStart)).transform;
        CycleTrack curTheme = track.GetComponent<CycleTrack>();

        _TrackList.Add(curTheme);
        curTheme.Start();

        // Setup CycleController

        _CycleController._AllowInput = false;
        _CycleController._AllowFiring = true;
        _CycleController.Speed = 0;

        _CycleController.SetSpline(curTheme.mSpline);
        _CycleController.SetPosOnSpline(0);

        _CycleController.Setup();

        _HUDObject.SendMessage("SetBlasts", _InitBlasts);
        _CycleController._NumBlasts = _InitBlasts;

        mNumAttempts = 0;
        mNumCorrect = 0;

        mWaitForMath = false;

        mBigBossAfterDeathDelayTimer = -1f;

        mTimeUpTotalHealthLoss = false;
        
        mLoadBigBossCheatActive = false;
    }

    /// <summary>
    /// The DEATH_SPIN check ignores a second zero-health report during the spin, so one death costs
    /// one life.
    /// </summary>
    public override void OnHealthUpdate(int health)
    {
        if (health == 0 && mState != CycleGameState.DEATH_SPIN)
        {
            SetState(CycleGameState.DEATH_SPIN);
            OnLose();
        }
    }

    /// <summary>
    /// In rapid fire the cycle keeps moving, so the cycle and monster are stopped only outside it;
    /// DEAD restores their speeds when the cycle respawns.
    /// </summary>
    void OnLose()
    {
        if (mMonster != null)
        {
            mMonster.StopFire();
        }

        _CycleController._AllowInput = false;
        mCorrectAnswerDisplayTimer = 0;

        if (!IsBigBossInRapidFireMode())
        {
            _CycleController.SetSpeed(0);

            if (mMonster != null)
            {
                mMonster.SetTargetSpeed(0);
            }
        }

        mTweenTime = 0;

        if (!_TutorialMode)
        {
            _Lives--;
        }

        // The death effect is a projectile placed on the cycle's spline at the cycle's current
        // position.
        UnityEngine.GameObject projObj = PrProjectileManager.FireAProjectile(_CycleController.gameObject, UnityEngine.Vector3.zero, _CycleDeath);
        CycleProjectile cycleProj = projObj.GetComponent<CycleProjectile>();
        cycleProj.SetSpline(_CycleController.mSpline);
        cycleProj.SetPosOnSpline(_CycleController.CurrentPos);

        if (_DeathSound != null)
        {
            SnChannel.Play(_DeathSound, "SFX_Pool", true);
        }

        if (_Lives <= 0 && _GameOverSound != null)
        {
            SnChannel.Play(_GameOverSound, true);
        }

        // With questions shown and no lives left, the HUD timer is paused.
        if (mIsContentDisplayed && _Lives <= 0)
        {
            _HUDObject.SendMessage("PauseTimer", true, UnityEngine.SendMessageOptions.DontRequireReceiver);
        }
    }

    public void OnGameOver()
    {
        AddOfflineHighScores();
        _UiEndGameDB.SetVisibility(true);
    }

    // Exit back to Main Menu
    public override void OnExit()
    {
        // Pending asynchronous loads are cancelled when a theme was set, so no theme piece arrives
        // after the reset.
        if (mCurrTrackData != null)
        {
            UtWWWAsync.KillAsyncLoads();
        }

        // ResetGame clears _TutorialMode, so it is read first. ResetGame also unloads the theme, so
        // an exited tutorial gets its theme piece when it starts again, as StartTutorialStage loads it.
        bool isTutorial = _TutorialMode;

        ResetGame();

        if (isTutorial && mCurrTrackData != null)
        {
            SetUpFirstTrack(mCurrTrackData);
        }

        OnLevelReady();
    }

    /// <summary>
    /// Shows the online high scores, and reports the achievement only when a user id is known.
    /// </summary>
    public void EndGame()
    {
        ShowHighscore(true);

        if (UserInfo.pInstance != null && UserInfo.pInstance.UserID != null)
        {
            UserAchievementTask.Set(_AchievementID, 0, string.Empty);
        }
    }
    
    public void ShowHighscore(bool onlineHighscores)
    {
        if (onlineHighscores)
        {
            // The level passed is the zero-based gameplay level plus one, and the level id is read
            // from the tfLevelID field of the current content level's row.
            HighScores.SetCurrentGameSettings(_GameModuleName,
                                              _GameModuleID,
                                              false,
                                              CmLessonData.pGamePlayLevel + 1,
                                              CmLessonData.pLessonTable.GetValue<int>(CmLessonData.pLessonTable.GetFieldIndex("tfLevelID"), CmLessonData.pContentLevel));

            HighScores.AddGameData("highscore", mCycleHUD.GetScore().ToString());

            HighScores.LaunchHighScoresMenu(eLaunchPage.SUBJECT_BEST_SCORE, gameObject);
        }
        else
        {
            _UiHighScoresOffline.SetVisibility(gameObject, true);
        }
    }

    public void AddOfflineHighScores()
    {
        HighScoreList.AddScore(mCycleHUD.GetScore());
    }

    public UiIAP PopUpStore(UnityEngine.GameObject msgObject)
    {
        return _UiTitle.EnableStore(msgObject);
    }

    public void PushToStoreFromInventory()
    {
        _LessonMenu.SetVisibility(false);
        _UiTitle.EnableStore(_UiTitle.gameObject);
    }

    public UiInterface PushToRegister(UiInterface master)
    {
        return _UiTitle.GetComponent<UiTitle>().RegisterUI(master);
    }

    /// <summary>
    /// When the high score screen was opened from the rewards, the flag is only cleared; otherwise
    /// the game resets to the title.
    /// </summary>
    public void OnHighScoresDone()
    {
        if (pHighscoreNavigateFromRewards == false)
        {
            ResetGame();
            OnLevelReady();
        }
        else
        {
            pHighscoreNavigateFromRewards = false;
        }
    }

    public void ResetCycleOrientaion()
    {
        mTweenTime = 0;
        _CycleController._Cycle.transform.localRotation = UnityEngine.Quaternion.identity;
    }

    // Update is called once per frame
    void Update()
    {
        // Each frame runs the start-up gates and the countdown and tutorial starts; then, while
        // unpaused with a ready theme, it does track upkeep, distance, timers and the state
        // machine.
        if (mWaitForLocale == true)
        {
            if (LocaleTable.pIsReady)
            {
                // Monetization and store data start only after the localized strings exist.
                MonetizationData.Init();
                PSSlideStoreData.Init();

                mWaitForLocale = false;
            }
        }

        if (mWaitForStoreData == true)
        {
            if (PSSlideStoreData.pIsReady == true)
            {
                // InitialSetupCycle runs once here and starts the character and cycle loads.
                InitialSetupCycle();
                mWaitForStoreData = false;
            }
        }

        if (mIsDefaultItemsAwarded == false)
        {
            if (PSSlideStoreData.pIsReady == true)
            {
                mIsDefaultItemsAwarded = true;
                UpdateDefaultAwardedItems();
            }
        }

        // The countdown waits for the theme piece to be ready, for the lesson data XML, and for
        // the monster XML when _UseMonsterSettingsXML is set.
        if (mCanStartCountDown && mCurrTrackData != null && mCurrTrackData.pIsReady)
        {
            if ((_UseMonsterSettingsXML == false || mMonsterSettings != null) && mCycleLessonData != null)
            {
                // Lesson data is applied just before the countdown, so the answers required and
                // the math duration match the lesson and difficulty.
                UpdateCurrentLessonData();
                mCanStartCountDown = false;
                _HUDObject.SendMessage("StartCountDown");
            }
        }

        if (mCanStartTutorial && mCurrTrackData != null && mCurrTrackData.pIsReady)
        {
            // The tutorial's city piece is placed after the start piece, and StartTutorialStage
            // then takes its ready branch.
            SetUpFirstTrack(mCurrTrackData);
            mCanStartTutorial = false;
            StartTutorialStage();
        }

        if (!_Paused && mCurrTrackData != null && mCurrTrackData.pIsReady)
        {
            // Past 5 units on the new spline, the track left behind is destroyed, and with fewer
            // than two tracks one more piece is appended.
            if (_CycleController.CurrentPos > 5)
            {
                if (_PreviousTrack != null)
                {
                    UnityEngine.Object.Destroy(_PreviousTrack.gameObject);
                }

                if (_TrackList.Count < 2)
                {
                    LoadTrack();
                }
            }

            // Added up from speed each frame: at speed 20 and a 0.02 second frame, 0.4 units are
            // added.
            _TotalDistance += UnityEngine.Time.deltaTime * _CycleController.Speed;

            if (_TutorialMode)
            {
                mTutorialDistance += UnityEngine.Time.deltaTime * _CycleController.Speed;

                // Reaching the stage's distance shows the next stage's text and returns, skipping
                // the timers and the state machine for this frame.
                if (mTutorialDistance >= _TutorialStages[mTutorialStage]._Distance)
                {
                    if (mCycleHUD != null)
                    {
                        mCycleHUD.ShowTutorialSkip(false);
                    }

                    mTutorialStage += 1;

                    _UiTutorialDB.Show(StringTable.GetStringData(_TutorialStages[mTutorialStage]._DescriptionID, _TutorialStages[mTutorialStage]._Description), _TutorialStages[mTutorialStage]._UiItem, _TutorialStages[mTutorialStage]._FlashItems);

                    return;
                }
            }

            // Gameplay Timers
            mGameStateTimer -= UnityEngine.Time.deltaTime;

            if (mCorrectAnswerDisplayTimer > 0)
            {
                mCorrectAnswerDisplayTimer -= UnityEngine.Time.deltaTime;
                // When the display time runs out, the next question comes only if more than 1
                // second is left on the HUD timer; otherwise only the answer display is hidden and
                // the end of the timer is left to OnTimeUp.
                if (mCorrectAnswerDisplayTimer <= 0)
                {
                    if (mCycleHUD.GetTimer() > 1)
                    {
                        DisplayNextQuestion();
                        mCycleHUD.UpdateCorrectAnswerDisplay(false);
                    }
                    else
                    {
                        mCycleHUD.UpdateCorrectAnswerDisplay(false);
                    }                    
                }
            }

            switch (mState)
            {
                case CycleGameState.NORMAL:
                    {
                        mTotalPlayingTime += UnityEngine.Time.deltaTime;
                        // Passing the front trigger spawns the next set, so one set always waits
                        // ahead; the queue must not be empty in this state.
                        if (_TotalDistance > mNextObstacleDistance[0])
                        {
                            mNextObstacleDistance.RemoveAt(0);
                            LoadObstacles(false);
                        }
                        break;
                    }
                case CycleGameState.BOSS_LOADING:
                    {
                        // Ends BOSS_LOADING when the boss prefab arrives; LoadObstacles then
                        // places the final set with the boss after it.
                        if (mDynamicLoadedMonster != null)
                        {
                            SetState(CycleGameState.NORMAL);
                            LoadObstacles(false);
                        }
                        break;
                    }
                case CycleGameState.CONTENT_APPROACH:
                    {
                        // Triggered by the end-of-set distance that LoadObstacles queued after
                        // placing the boss.
                        if (_TotalDistance >= mNextObstacleDistance[0])
                        {
                            _CycleController._AllowFiring = false;
                            _CycleController._AllowInput = false;
                            mIsAnswerInputEnabled = true;

                            SetState(CycleGameState.CONTENT_SLOWING);

                            // Fraction of the braking distance already overshot when this frame
                            // crossed the trigger point. The divisor is the distance covered while
                            // braking linearly from game speed to content speed: v*T - 0.5*T*T*((v
                            // - vc)/T), which equals T*(v + vc)/2. With v = 20, vc = 10 and T = 2
                            // that is 40 - 10 = 30. An overshoot of 3 gives 0.1, so the speed
                            // starts at Lerp(20, 10, 0.1) = 19 instead of jumping back to 20.
                            float overshootFraction = (_TotalDistance - mNextObstacleDistance[0]) / (mCurrentSettings._CycleSpeed * _ContentSettings._CycleBrakeTime - .5f * _ContentSettings._CycleBrakeTime * _ContentSettings._CycleBrakeTime * ((mCurrentSettings._CycleSpeed - _ContentSettings._CycleSpeed) / _ContentSettings._CycleBrakeTime));
                            _CycleController.SetSpeed(UnityEngine.Mathf.Lerp(mCurrentSettings._CycleSpeed, _ContentSettings._CycleSpeed, overshootFraction));
                            _HUDObject.SendMessage("Slide", false);
                            _HUDObject.SendMessage("SlideContent", true);

                            mTweenTime = 0;
                          
                            mNextObstacleDistance.RemoveAt(0);

                            // A big boss picks its next action at once; a mini boss starts its
                            // answer count and its multiplier bar.
                            if (mPlayMode == CycleGamePlayMode.BIGBOSS)
                            {
                                ProcessBigBossGameModeChange();
                                mCycleHUD.ShowGameTime(true, mCycleHUD._MaxTimeDur);
                            }
                            else
                            {
                                mNumAnsweredCorrect = 0;
                                mCycleHUD.SetQuestsAnsweredData(mNumAnsweredCorrect + "/" + _NumOfAnsReqForMonster);
                                mCycleHUD.SetMultiplierBar(_NumOfAnsReqForMonster);
                            }
                        }

                        break;
                    }
                case CycleGameState.CONTENT_SLOWING:
                    {
                        // Speed has to start decreasing prior to CONTENT_NORMAL
                        _CycleController.SetSpeed(_CycleController.Speed - (mCurrentSettings._CycleSpeed - _ContentSettings._CycleSpeed) / _ContentSettings._CycleBrakeTime * UnityEngine.Time.deltaTime);

                        // Braking is linear at (game speed - content speed) / brake time per
                        // second: from 20 to 10 over 2 seconds that is 5 per second, and the
                        // camera moves to the content offset over the same time.
                        mTweenTime += UnityEngine.Time.deltaTime;
                        _CycleController._Camera.localPosition = UnityEngine.Vector3.Lerp(_CycleController._CameraOffset, _ContentSettings._CameraOffset, mTweenTime / _ContentSettings._CycleBrakeTime);

                        // NOTE: Must always set the monster's target speed to _ContentSettings._CycleSpeed instead
                        // of  using _CycleController.Speed otherwise the monster
                        // gets to the target faster than the player (probably due to overshoot)
                        if (_CycleController.Speed < _ContentSettings._CycleSpeed)
                        {
                            // Dropping below content speed snaps speed and camera to their content
                            // values. Questions show at once if content is loaded; otherwise
                            // CONTENT_WAITING polls for it.
                            mIsContentDisplayed = true;

                            SetState(CycleGameState.CONTENT_NORMAL);
                            mMonster.UpdateDistanceFromPlayer(BigBossMovements.NONE);
                            mMonster.SetTargetSpeed(_ContentSettings._CycleSpeed);
                            _CycleController.SetSpeed(_ContentSettings._CycleSpeed);

                            _CycleController._Camera.localPosition = _ContentSettings._CameraOffset;

                            if (mContent != null)
                            {
                                DisplayQuestion();
                            }
                            else
                            {
                                SetState(CycleGameState.CONTENT_WAITING);
                            }
                        }
                        else
                        {
                            // While the cycle is still braking, the monster's target speed is 0.
                            mMonster.SetTargetSpeed(0);
                        }

                        break;
                    }
                case CycleGameState.CONTENT_WAITING:
                    {
                        if (mContent != null)
                        {
                            SetState(CycleGameState.CONTENT_NORMAL);
                            DisplayQuestion();
                        }

                        break;
                    }
                case CycleGameState.CONTENT_NORMAL:
                    {
                        // Mouse clicks answer only outside iPhone and Android builds; on those,
                        // taps arrive through OnTap.
                        if ((UnityEngine.Application.platform != UnityEngine.RuntimePlatform.IPhonePlayer) &&
                           (UnityEngine.Application.platform != UnityEngine.RuntimePlatform.Android) &&
                            UnityEngine.Input.GetMouseButtonUp(0) && mIsAnswerInputEnabled)
                        {
                            CheckForAnswer(UnityEngine.Input.mousePosition);
                        }
                        break;
                    }
                case CycleGameState.BOSS_FIRING:
                    {
                        mIsContentDisplayed = false;
                        // On the first rapid fire the info panel uses its own duration, and the
                        // boss's action timer starts when that ends.
                        if (mRapidFireInfoActive)
                        {
                            if (mGameStateTimer <= 0)
                            {
                                mGameStateTimer = mMonster.getCurrentActionTimer();
                                mRapidFireInfoActive = false;
                                _HUDObject.SendMessage("ShowRapidFireInfo", false);
                            }
                        }
                        else if (mGameStateTimer <= 0 && !mWaitForMath)
                        {
                            // A finished action timer moves the boss on, unless it is waiting for
                            // a later math action.
                            ProcessBigBossGameModeChange();
                        }
                        break;
                    }
                case CycleGameState.CONTENT_DIALOG:
                    {
                        // mTweenTime counts down the result dialog's visible time.
                        mTweenTime -= UnityEngine.Time.deltaTime;

                        if (mTweenTime < 0)
                        {
                            mTweenTime = 0;

                            _UiEndMonsterDB.SetVisibility(false);

                            // After a big boss, the defeated theme's weapon is unlocked. When that
                            // weapon and the fire shots were already owned, no theme is left to
                            // buy and a user is known, the dialogs are skipped and the theme
                            // changes at once.
                            if (mLevelUp)
                            {
                                mLevelUp = false;
                                CycleTrack curTheme = _TrackList[0];
                                _CycleController.OnBossDefeated(curTheme._CurThemeItemId);

                                bool isAlreadyUnlocked = (CommonInventoryDataOffline.pInstance.FindItem(curTheme._WeaponIdToUnlock) != null);
                                bool isFireShotsAlreadyUnlocked = _CycleController.IsFireShotsAlreadyUnlocked();
                                _CycleController.UpdateShotsAlreadyUnlocked();

                                _HUDObject.SendMessage("Slide", false);

                                if (isAlreadyUnlocked && isFireShotsAlreadyUnlocked && !isAnyTracksTobuy() && UserInfo.pInstance != null && UserInfo.pInstance.UserID != null)
                                {
                                    OnBigBossEndDBOkBtnClick();
                                }
                                else
                                {
                                    _CycleController.UnlockWeapon(curTheme._WeaponIdToUnlock, true);

                                    // With every theme owned the big boss dialog shows, otherwise
                                    // the unlocked dialog; either way play waits in
                                    // CONTENT_BIGBOSS_DIALOG.
                                    isAllTracksByedOut = !isAnyTracksTobuy();
                                    if (isAllTracksByedOut)
                                    {
                                        _UiBigBossEndDB.Show(curTheme._WeaponIdToUnlock, isAlreadyUnlocked, isFireShotsAlreadyUnlocked);
                                    }
                                    else
                                    {
                                        _HUDObject.SendMessage("Slide", false);
                                        _UiUnlocked.Show(curTheme._WeaponIdToUnlock, isAlreadyUnlocked, isFireShotsAlreadyUnlocked);
                                    }
                                    SetState(CycleGameState.CONTENT_BIGBOSS_DIALOG);
                                }
                            }
                            else
                            {
                                // After a mini boss, play only accelerates back to NORMAL.
                                ProcessLevelUp();
                            }
                        }
                        break;
                    }
                case CycleGameState.CONTENT_BIGBOSS_DIALOG:
                    {
                        // No per-frame work; the state ends through OnBigBossEndDBOkBtnClick,
                        // which starts the theme change.
                        break;
                    }
                case CycleGameState.TRANSITION_THEME_LOAD:
                    {
                        if (mDynamicLoadedTransitionTheme != null)
                        {
                            // The tunnel is placed and the handle cleared, so it is placed only
                            // once.
                            TransitionTunnelLoaded();
                            mDynamicLoadedTransitionTheme = null;
                        }
                        break;
                    }
                case CycleGameState.AFTER_BOSS_WAIT:
                    {
                        // The timer is -1 when idle, so only a started countdown ticks.
                        if (mBigBossAfterDeathDelayTimer > 0)
                        {
                            mBigBossAfterDeathDelayTimer -= UnityEngine.Time.deltaTime;

                            if (mBigBossAfterDeathDelayTimer <= 0)
                            {
                                mBigBossAfterDeathDelayTimer = 0;
                                
                                OnBigBossAfterDeathDelayTimeOut();
                            }
                        }
                        break;
                    }
                case CycleGameState.THEME_TRANSITION:
                    {
                        // Speeds up at the same rate CONTENT_SLOWING brakes, clamped at game
                        // speed; OnThemeTransitionDone ends this state.
                        _CycleController.SetSpeed(_CycleController.Speed + (mCurrentSettings._CycleSpeed - _ContentSettings._CycleSpeed) / _ContentSettings._CycleBrakeTime * UnityEngine.Time.deltaTime);
                        _CycleController._Camera.localPosition = UnityEngine.Vector3.Lerp(_ContentSettings._CameraOffset, _CycleController._CameraOffset, mTweenTime / _ContentSettings._CycleBrakeTime);

                        // Make sure speed is not over speed
                        if (_CycleController.Speed > mCurrentSettings._CycleSpeed)
                        {
                            _CycleController.SetSpeed(mCurrentSettings._CycleSpeed);
                            _CycleController._Camera.localPosition = _CycleController._CameraOffset;
                        }

                        break;
                    }
                case CycleGameState.CONTENT_ACCELERATE:
                    {
                        mIsContentDisplayed = false;
                        mTweenTime += UnityEngine.Time.deltaTime;
                        // Mirrors CONTENT_SLOWING: with game speed 20, content speed 10 and a 2
                        // second brake time, speed rises 5 per second and reaches game speed after
                        // about 2 seconds.
                        _CycleController.SetSpeed(_CycleController.Speed + (mCurrentSettings._CycleSpeed - _ContentSettings._CycleSpeed) / _ContentSettings._CycleBrakeTime * UnityEngine.Time.deltaTime);
                        _CycleController._Camera.localPosition = UnityEngine.Vector3.Lerp(_ContentSettings._CameraOffset, _CycleController._CameraOffset, mTweenTime / _ContentSettings._CycleBrakeTime);

                        // Once over game speed the cycle gets control back, and two obstacle sets
                        // are placed ahead, the first with a 50 unit lead.
                        if (_CycleController.Speed > mCurrentSettings._CycleSpeed)
                        {
                            _CycleController._AllowFiring = true;
                            _CycleController._AllowInput = true;
                            SetState(CycleGameState.NORMAL);
                            _CycleController.SetSpeed(mCurrentSettings._CycleSpeed);
                            _CycleController._Camera.localPosition = _CycleController._CameraOffset;
                            mLastObstacleDistance = 50;

                            LoadObstacles(false);

                            if (mState == CycleGameState.NORMAL)
                            {
                                // Second Obstacle
                                mLastObstacleDistance += 50;
                                LoadObstacles(false);
                            }
                        }
                        break;
                    }
                case CycleGameState.DEATH_SPIN:
                    {
                        mTweenTime += UnityEngine.Time.deltaTime;
                        UnityEngine.Vector3 pos = _CycleController._Cycle.transform.localPosition;
                        // Mathf.Lerp clamps its factor at 1 and then returns exactly the camera
                        // offset z, so the equality check below does end the spin.
                        pos.z = UnityEngine.Mathf.Lerp(0, _CycleController._CameraOffset.z, mTweenTime / _CycleDeathSpinTime);
                        _CycleController._Cycle.transform.localPosition = pos;

                        _CycleController._Cycle.transform.Rotate(0, _CycleDeathSpinSpeed * UnityEngine.Time.deltaTime, 0);

                        if (pos.z == _CycleController._CameraOffset.z)
                        {
                            mTweenTime = 0;
                            _CycleController._Cycle.transform.localRotation = UnityEngine.Quaternion.identity;
                            SetState(CycleGameState.DEAD);
                        }

                        break;
                    }
                case CycleGameState.DEAD:
                    {
                        // With no lives left, the result is logged, the monster removed and the
                        // game over screen shown; GAME_OVER then waits.
                        if (_Lives <= 0)
                        {
                            AnalyticAgent.LogEvent("TotalPlayingTime", "PT:" + mTotalPlayingTime.ToString());

                            // The result record joins gameplay level, playing time and correct
                            // over attempts with commas, for example 1,83.5,7/10.
                            LogEvent.SaveLogEvent(LeEventType.GAMERESULT, CmLessonData.pGamePlayLevel + "," +
                                mTotalPlayingTime + "," + mNumCorrect + "/" + mNumAttempts);
                                                    
                            SetState(CycleGameState.GAME_OVER);
                            if (mMonster != null)
                            {
                                UnityEngine.Object.Destroy(mMonster.gameObject);
                            }
                            mMonster = null;

                            _HUDObject.SendMessage("Slide", false);
                            _HUDObject.SendMessage("SetLives", _Lives);
                            _HUDObject.SendMessage("ShowGameOver");
                            if (mIsContentDisplayed)
                            {
                                mIsContentDisplayed = false;
                                _HUDObject.SendMessage("SlideContent", false);
                            }
                        }
                        else
                        {
                            mTweenTime += UnityEngine.Time.deltaTime;
                            UnityEngine.Vector3 pos = _CycleController._Cycle.transform.localPosition;
                            // The respawn moves the cycle from the camera offset z back to 0; as
                            // in DEATH_SPIN, the clamped lerp lands exactly on 0.
                            pos.z = UnityEngine.Mathf.Lerp(_CycleController._CameraOffset.z, 0, mTweenTime / _CycleDeathRespawnTime);
                            _CycleController._Cycle.transform.localPosition = pos;

                            if (pos.z == 0)
                            {
                                if (!IsBigBossInRapidFireMode())
                                {
                                    _CycleController.RestoreToSpeedBeforeDeath();
                                    if (mMonster != null)
                                    {
                                        mMonster.RestoreTargetSpeed();
                                    }
                                }

                                // A death during questions refills health and returns to the state
                                // before the death, which SetState kept in mPrevState; if time ran
                                // out, the monster ends as a failure instead.
                                if (mIsContentDisplayed && mMonster != null)
                                {
                                    _HUDObject.SendMessage("UpdateHealth", _InitHealthNum);
                                    _HUDObject.SendMessage("SetLives", _Lives);
                                    if (mTimeUpTotalHealthLoss)
                                    {
                                        ProcessGameOver(false);
                                    }
                                    else
                                    {
                                        SetState(mPrevState);
                                    }
                                }
                                else
                                {
                                    // Otherwise a big boss in rapid fire or moving to its target
                                    // resumes BOSS_FIRING, other big boss cases and mini bosses
                                    // resume mPrevState, and with no monster play returns to
                                    // NORMAL.
                                    if (mMonster != null)
                                    {
                                        if (mPlayMode == CycleGamePlayMode.BIGBOSS)
                                        {
                                            CycleMonsterActions currAction = mMonster.getCurrentAction();
                                            CycleMonsterState monsterState = mMonster._State;

                                            if (currAction == CycleMonsterActions.RAPID_FIRE)
                                            {
                                                SetState(CycleGameState.BOSS_FIRING);
                                            }
                                            else if (monsterState == CycleMonsterState.MOVE_TARGET)
                                            {
                                                SetState(CycleGameState.BOSS_FIRING);
                                            }
                                            else
                                            {
                                                SetState(mPrevState);
                                            }
                                        }
                                        else
                                        {
                                            SetState(mPrevState);
                                        }
                                    }
                                    else
                                    {
                                        _CycleController._AllowInput = true;
                                        SetState(CycleGameState.NORMAL);
                                    }
                                   
                                    _CycleController._AllowInput = true;
                                    _HUDObject.SendMessage("UpdateHealth", _InitHealthNum);
                                    _HUDObject.SendMessage("SetLives", _Lives);
                                }
                            }
                        }

                        break;
                    }
                case CycleGameState.GAME_OVER:
                    {
                        // Waiting for End Game Interface to pop up.
                        break;
                    }
            }
        }
    }

    /// <summary>
    /// Treats sp as either the cycle's spline or the one right after it: on a spline 300 long with
    /// the cycle at 280, dist 10 on the next spline gives 30.
    /// </summary>
    public float GetDistanceFromPlayer(Spline sp, float dist)
    {
        float distFromPlayer;

        if (sp != _CycleController.mSpline)
        {
            // Assuming sp is the track after the player's
            distFromPlayer = _CycleController.mSpline.mLinearLength - _CycleController.CurrentPos + dist;
        }
        else
        {
            distFromPlayer = dist - _CycleController.CurrentPos;
        }

        return distFromPlayer;
    }

    /// <summary>
    /// Picks the lesson data entry that matches the lesson id and difficulty; while
    /// mCurrentSettings is null the difficulty is the gameplay level cast to the mode. Without a
    /// match the previous values stay.
    /// </summary>
    void UpdateCurrentLessonData()
    {
        if (mCycleLessonData != null)
        {
            int lessonID = CmLessonData.pLessonID;
            CycleDifficultyMode difficulty = (CycleDifficultyMode)CmLessonData.pGamePlayLevel;
            if (mCurrentSettings != null)
            {
                difficulty = mCurrentSettings._DifficultyMode;
            }

            foreach (CycleLessonData lessonData in mCycleLessonData)
            {
                if (lessonData._LessonID == lessonID && lessonData._Difficulty == difficulty)
                {
                    mCurrCycleLessonData = lessonData;
                    _NumOfAnsReqForMonster = mCurrCycleLessonData._CorrectAnswersToBeatBoss;
                    mCycleHUD._MaxTimeDur = mCurrCycleLessonData._MathSessionDuration;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Places the chosen theme's first piece _TrackStartOffset ahead of _TrackList[0], with the
    /// same rotation, and appends it.
    /// </summary>
    public void SetUpFirstTrack(CycleThemeData inTrackData)
    {
        UnityEngine.Vector3 pos = _TrackList[0].transform.position;
        UnityEngine.Vector3 dir = _TrackList[0].transform.forward;
        UnityEngine.Quaternion rot = _TrackList[0].transform.rotation;


        UnityEngine.Transform track = ((UnityEngine.GameObject)UnityEngine.Object.Instantiate(inTrackData._Track, pos + dir * _TrackStartOffset, rot)).transform;
        CycleTrack curTheme = track.GetComponent<CycleTrack>();

        _TrackList.Add(curTheme);
        curTheme.Start();
    }

    /// <summary>
    /// Appends a piece of the current theme, or of the previous theme while the current one is
    /// still loading; returns null when neither is ready or the list is empty.
    /// </summary>
    public CycleTrack LoadTrack()
    {
        if (mCurrTrackData != null && mCurrTrackData.pIsReady && _TrackList != null && _TrackList.Count > 0)
        {
            return InstantiateTrack(mCurrTrackData);
        }
        else if (mPrevTrackData != null && mPrevTrackData.pIsReady && _TrackList != null && _TrackList.Count > 0)
        {
            return InstantiateTrack(mPrevTrackData);
        }
        else
        {
            return null;
        }
    }

    CycleTrack InstantiateTrack(CycleThemeData inTrackData)
    {
        // New pieces are chained after the last one in the list, _TrackPieceOffset along its
        // forward axis and with its rotation.
        UnityEngine.Transform lastTrack = _TrackList[_TrackList.Count - 1].transform;

        UnityEngine.Transform newTrack = ((UnityEngine.GameObject)UnityEngine.Object.Instantiate(inTrackData._Track, lastTrack.position + lastTrack.forward * _TrackPieceOffset, lastTrack.rotation)).transform;
        CycleTrack curTheme = newTrack.GetComponent<CycleTrack>();

        _TrackList.Add(curTheme);
        curTheme.Start();

        if (!_TutorialMode)
        {
            // Outside the tutorial the colour marks progress: with _MonstersToLevelUp 3,
            // mNumMonsters of 3 or 6 gives _Color2, and 0, 1 or 4 gives _Color1.
            if ((mNumMonsters > 0) && (mNumMonsters % _ContentSettings._MonstersToLevelUp == 0))
            {
                curTheme.SetColor(mCurrentSettings._Color2, false);
            }
            else
            {
                curTheme.SetColor(mCurrentSettings._Color1, false);
            }
        }

        return curTheme;
    }

    /// <summary>
    /// Without a theme change, the front track is handed to _PreviousTrack for later removal and
    /// the cycle moves onto the next spline, which must already exist.
    /// </summary>
    public void NextTrack(bool themeChange)
    {
        if (themeChange)
        {
            // A newly bought theme goes to the end of the unlocked list, otherwise the list is
            // reordered. Either way its last element is loaded, and OnNextThemeLoaded continues
            // once it is ready.
            bool isThemeUnlocked = ProcessUnlockNextTheme();

            if (!isThemeUnlocked)
            {
                RandomizeThemes(false);
            }

            LoadTrack(mUnlockedTrackList[mUnlockedTrackList.Count - 1], OnNextThemeLoaded);
            SetState(CycleGameState.TRANSITION_THEME_LOAD);
        }
        else
        {
            _PreviousTrack = _TrackList[0];
            _TrackList.RemoveAt(0);
            CycleTrack curTheme = _TrackList[0];

            _CycleController.SetSpline(curTheme.mSpline);
        }
    }

    public void LoadTransitionTrack()
    {
        string[] cItemStrs = _TrackTransitionURL.Split('/');
        RsResourceManager.LoadAssetFromBundle(cItemStrs[0] + "/" + cItemStrs[1], cItemStrs[2], TransitionTrackLoadEventHandler, typeof(UnityEngine.GameObject));
    }

    void TransitionTrackLoadEventHandler(string inURL, RsResourceLoadEvent inEvent, float inProgress, System.Object inObject)
    {
        if (inEvent == RsResourceLoadEvent.COMPLETE)
        {
            mDynamicLoadedTransitionTheme = (UnityEngine.GameObject)inObject;
        }
    }

    /// <summary>
    /// The old front track's position and rotation are read before all tracks are destroyed, and
    /// the tunnel is placed from them.
    /// </summary>
    void TransitionTunnelLoaded()
    {
        UnityEngine.GameObject tunnelTheme = mDynamicLoadedTransitionTheme;

        // Setup Track
        UnityEngine.Vector3 pos = _TrackList[0].transform.position;
        UnityEngine.Vector3 dir = _TrackList[0].transform.forward;
        UnityEngine.Quaternion rot = _TrackList[0].transform.rotation;

        DestroyAllTracks();

        // Change Monster
        if (mPrevTrackData != null && mPrevTrackData._Theme != mCurrTrackData._Theme)
        {
            // A different theme needs different bosses, so the cached instances are replaced.
            CacheMonsterObjects();
        }

        // The tunnel becomes _TrackList[0], and the cycle moves onto its spline at game speed with
        // firing off.
        UnityEngine.Transform track = ((UnityEngine.GameObject)UnityEngine.Object.Instantiate(tunnelTheme, pos + dir * _TrackTransitionOffset, rot)).transform;
        CycleTrack curTheme = track.GetComponent<CycleTrack>();

        _TrackList.Add(curTheme);
        curTheme.Start();

        if (curTheme != null && curTheme._TrackMusic != null)
        {
            SnChannel.Play(curTheme._TrackMusic, "Music_Pool", true);
        }

        // Setup CycleController

        _CycleController._AllowInput = false;
        _CycleController._AllowFiring = false;
        _CycleController.SetSpeed(mCurrentSettings._CycleSpeed);
        _CycleController.SetSpline(curTheme.mSpline);
        SetState(CycleGameState.THEME_TRANSITION);
        _IsTransitionTrackLoaded = true;

        // The previous theme's data is unloaded after its pieces are gone; LoadTrack then appends
        // the new theme's first piece after the tunnel.
        if (mPrevTrackData != null)
        {
            mPrevTrackData.UnLoad();
            mPrevTrackData = null;
        }

        LoadTrack();
        _CycleController.UpdateWeapons();

        _CycleController._AllowInput = true;
    }

    /// <summary>
    /// Called when the tunnel ends: plays the new front track's music and accelerates back into
    /// play.
    /// </summary>
    public void OnThemeTransitionDone()
    {
        CycleTrack curTheme = _TrackList[0];

        if (curTheme != null && curTheme._TrackMusic != null)
        {
            SnChannel.Play(curTheme._TrackMusic, "Music_Pool", true);
        }

        ProcessLevelUp();
    }

    /// <summary>
    /// Applies difficulty and colour for the new theme, and lesson data for the new difficulty,
    /// before loading the tunnel.
    /// </summary>
    void OnNextThemeLoaded(CycleThemeData inNewTrackData)
    {
        if (inNewTrackData != null)
        {
            UpdateGamePlaySettings(inNewTrackData._Track);
            UpdateCurrentLessonData();
            LoadTransitionTrack();
        }
    }

    void DestroyAllTracks()
    {
        if (_PreviousTrack != null)
        {
            UnityEngine.Object.Destroy(_PreviousTrack.gameObject);
        }

        foreach (CycleTrack track in _TrackList)
        {
            UnityEngine.Object.Destroy(track.gameObject);
        }

        _TrackList.Clear();
        _PreviousTrack = null;
    }

    /// <summary>
    /// Places one obstacle set ahead of the cycle and queues its end distance; the set that
    /// completes _SetsBetweenContent also places the boss after it.
    /// </summary>
    void LoadObstacles(bool firstTime)
    {
        if (_UseMonsterSettingsXML == true && mMonster == null && mDynamicLoadedMonster == null && mCurrentSettings != null)
        {
            // On the set just before the content set, with XML bosses, the boss is requested
            // instead and nothing is placed: with _SetsBetweenContent 3 and two sets counted, this
            // call only loads. The next call finds mDynamicLoadedMonster set and places the last
            // set with the boss.
            if (mObstacleSets + 1 == mCurrentSettings._SetsBetweenContent || mLoadBigBossCheatActive)
            {
                if (mState != CycleGameState.BOSS_LOADING)
                {
                    // A big boss comes when the mini bosses beaten this level are a positive
                    // multiple of _MonstersToLevelUp, for example 3 out of 3.
                    bool loadBigBoss = ((mNumMonstersPerLevel > 0) && (mNumMonstersPerLevel % _ContentSettings._MonstersToLevelUp == 0));

                    if (mLoadBigBossCheatActive == true)
                    {
                        loadBigBoss = true;
                    }

                    LoadMonsterDynamic(loadBigBoss ? CycleMonsterType.BIG_BOSS : CycleMonsterType.MINI_BOSS);
                }
                return;
            }
        }

        // A copy is used so that taking tracks off it leaves _TrackList unchanged.
        List<CycleTrack> trackList = new List<CycleTrack>(_TrackList);

        CycleTrack curTrack = trackList[0];
        trackList.RemoveAt(0);

        if (firstTime)
        {
            curTrack = trackList[0];
            trackList.RemoveAt(0);
        }

        // When a reset cleared the settings, they are taken from the placement track and the
        // tracks are tinted with its first colour.
        if (mCurrentSettings == null)
        {
            InitCurSettings(curTrack);
            if (!_TutorialMode)
            {
                ApplyTracksColor(mCurrentSettings._Color1);
            }
        }

        // The integer Random.Range excludes its maximum, so Min 20 and Max 40 give gaps from 20 to
        // 39.
        int obstacleDistance = UnityEngine.Random.Range(mCurrentSettings._ObstacleDistance._Min, mCurrentSettings._ObstacleDistance._Max);
        // modelDistance is in _TotalDistance space and splineDistance on the current spline; both
        // start one random gap plus the carried distance ahead.
        float modelDistance = _TotalDistance + mLastObstacleDistance + obstacleDistance;
        float splineDistance = _CycleController.CurrentPos + mLastObstacleDistance + obstacleDistance;
        // From here on mLastObstacleDistance collects this set's gap plus its lengths, which the
        // next call carries forward.
        mLastObstacleDistance = obstacleDistance;

        // The +1 makes the count inclusive: Min 2 and Max 4 give 2, 3 or 4 obstacles.
        int numObstacles = UnityEngine.Random.Range(mCurrentSettings._ObstacleCount._Min, mCurrentSettings._ObstacleCount._Max + 1);
        // The integer overload returns 0 to 99, so a _ShieldChance of 25 passes for 26 of the 100
        // values.
        float shieldRoll = UnityEngine.Random.Range(0, 100);

        bool[] hasShield = new bool[numObstacles];
        if (shieldRoll <= mCurrentSettings._ShieldChance)
        {
            // The shield count is inclusive and capped at the number of obstacles; the first
            // entries are marked and then shuffled, so shields land on random obstacles.
            int shieldCount = UnityEngine.Random.Range(mCurrentSettings._ShieldCount._Min, UnityEngine.Mathf.Min(mCurrentSettings._ShieldCount._Max, numObstacles) + 1);
            for (int i = 0; i < shieldCount; ++i)
            {
                hasShield[i] = true;
            }
            UtUtilities.Shuffle<bool>(hasShield);
        }

        // Instantiate and Setup Track Obstacles
        for (int i = 0; i < numObstacles; ++i)
        {
            UnityEngine.GameObject obstacleObj = GetObstacle(i, curTrack);

            CycleBaseObstacle curObstacle = obstacleObj.GetComponent<CycleBaseObstacle>();
            _ObstacleList.Add(curObstacle);


            // When an obstacle would run past the end of the last known track, another piece is
            // appended first.
            if (splineDistance + curObstacle._Length > curTrack.mSpline.mLinearLength && trackList.Count == 0)
            {
                trackList.Add(LoadTrack());
            }

            // A position past the end of the current spline carries over onto the next track: 310
            // on a spline 300 long becomes 10 on the next.
            if (splineDistance > curTrack.mSpline.mLinearLength)
            {
                splineDistance -= curTrack.mSpline.mLinearLength;

                curTrack = trackList[0];
                trackList.RemoveAt(0);
            }

            if (splineDistance + curObstacle._Length > curTrack.mSpline.mLinearLength && trackList.Count == 0)
            {
                trackList.Add(LoadTrack());
            }

            UnityEngine.Vector3 nextObstaclePos = default(UnityEngine.Vector3);
            UnityEngine.Quaternion nextObstacleRot = default(UnityEngine.Quaternion);
            curTrack.mSpline.GetPosQuatByDist(splineDistance, ref nextObstaclePos, ref nextObstacleRot);
            obstacleObj.transform.position = nextObstaclePos;
            obstacleObj.transform.rotation = nextObstacleRot;

            // Setup gets the track the obstacle stands on and the next one, if there is one.
            curObstacle.Setup(splineDistance, curTrack, (trackList.Count > 0) ? trackList[0] : null);

            // if has shield, instantiate shield
            if (hasShield[i])
            {
                obstacleObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(mCurrentSettings._Shields[UnityEngine.Random.Range(0, mCurrentSettings._Shields.Length)]);

                CycleBaseObstacle shield = obstacleObj.GetComponent<CycleBaseObstacle>();
                _ObstacleList.Add(shield);

                obstacleObj.transform.position = nextObstaclePos;
                obstacleObj.transform.rotation = nextObstacleRot;

                if (splineDistance + shield._Length > curTrack.mSpline.mLinearLength && trackList.Count == 0)
                {
                    trackList.Add(LoadTrack());
                }

                shield.Setup(splineDistance, curTrack, (trackList.Count > 0) ? trackList[0] : null);
                // Obstacles are deleted once the ride passes their far end minus the camera offset
                // z; a shield uses its own length from its obstacle's start.
                shield._DeleteDistance = modelDistance + shield._Length - _CycleController._CameraOffset.z;
            }

            splineDistance += curObstacle._Length;
            modelDistance += curObstacle._Length;
            mLastObstacleDistance += curObstacle._Length;
            curObstacle._DeleteDistance = modelDistance - _CycleController._CameraOffset.z;
        }

        ++mObstacleSets;

        // Boss placement starts at splineDistance, the end of the set; the cheat flag forces a big
        // boss once.
        if (mLoadBigBossCheatActive == true)
        {
            if (_UseMonsterSettingsXML == true)
            {
                ApplyDynamicLoadedMonster(CycleMonsterType.BIG_BOSS, splineDistance, curTrack, (trackList.Count > 0) ? trackList[0] : null, mDynamicLoadedMonster);
            }
            else
            {
                LoadBigBoss(splineDistance, curTrack, (trackList.Count > 0) ? trackList[0] : null);
            }

            mLoadBigBossCheatActive = false;
        }
        else
        {
            if (mObstacleSets == mCurrentSettings._SetsBetweenContent)
            {
                if (_UseMonsterSettingsXML == true)
                {
                    bool loadBigBoss = ((mNumMonstersPerLevel > 0) && (mNumMonstersPerLevel % _ContentSettings._MonstersToLevelUp == 0));
                    ApplyDynamicLoadedMonster(loadBigBoss == true ? CycleMonsterType.BIG_BOSS : CycleMonsterType.MINI_BOSS, splineDistance, curTrack, (trackList.Count > 0) ? trackList[0] : null, mDynamicLoadedMonster);
                }
                else
                {
                    if ((mNumMonstersPerLevel > 0) && (mNumMonstersPerLevel % _ContentSettings._MonstersToLevelUp == 0))
                    {
                        LoadBigBoss(splineDistance, curTrack, (trackList.Count > 0) ? trackList[0] : null);
                    }
                    else
                    {
                        LoadMonster(splineDistance, curTrack, (trackList.Count > 0) ? trackList[0] : null);
                    }
                }
            }
        }

        // The end of this set is queued. In NORMAL it triggers the next set, and when a boss was
        // placed it is where braking starts.
        mNextObstacleDistance.Add(modelDistance);
    }

    UnityEngine.GameObject GetObstacle(int i, CycleTrack curTheme)
    {
        CycleDifficultySettings curSettings = mCurrentSettings;

        if (_TutorialMode)
        {
            // Tutorial obstacles come in list order, wrapping around at the end.
            UnityEngine.GameObject obj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(curSettings._Obstacles[mTutorialObstacle++]);
            mTutorialObstacle %= curSettings._Obstacles.Length;
            return obj;
        }

        return (UnityEngine.GameObject)UnityEngine.Object.Instantiate(curSettings._Obstacles[UnityEngine.Random.Range(0, curSettings._Obstacles.Length)]);
    }

    /// <summary>
    /// Places a random mini boss at braking distance plus _MonsterDistance beyond the end of the
    /// set, on the next track if that passes the end of the current spline.
    /// </summary>
    void LoadMonster(float distance, CycleTrack track, CycleTrack nextTrack)
    {
        mObstacleSets = 0;

        SetState(CycleGameState.CONTENT_APPROACH);

        // Clearing the queue leaves the set end, which LoadObstacles adds after this returns, as
        // the only trigger.
        mNextObstacleDistance.Clear();

        // Braking distance is T*(v + vc)/2: with game speed 30, content speed 10 and a brake time
        // of 1 it is 20, so with _MonsterDistance 15 the monster stands 35 past the set end.
        distance += mCurrentSettings._CycleSpeed * _ContentSettings._CycleBrakeTime - .5f * _ContentSettings._CycleBrakeTime * _ContentSettings._CycleBrakeTime * ((mCurrentSettings._CycleSpeed - _ContentSettings._CycleSpeed) / _ContentSettings._CycleBrakeTime) +
                    _ContentSettings._MonsterDistance;

        if (distance > track.mSpline.mLinearLength)
        {
            distance -= track.mSpline.mLinearLength;

            if (nextTrack == null)
            {
                nextTrack = LoadTrack();
            }

            track = nextTrack;
        }

        UnityEngine.GameObject monsterObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(track._Monster [UnityEngine.Random.Range(0, track._Monster.Length)]);
        mMonster = monsterObj.GetComponent<CycleMonster>();
        mMonster.SetSpline(track.mSpline);
        mMonster.SetPosOnSpline(distance);

        mPlayMode = CycleGamePlayMode.MONSTER;

        if (mNumMonsters == 0)
        {
            AnalyticAgent.LogEvent("FirstTimeMonster");
        }
    }

    /// <summary>
    /// Places the theme's big boss like LoadMonster but at _BigBossDistance, aims it at the cycle
    /// and starts a fresh count of its correct answers.
    /// </summary>
    void LoadBigBoss(float distance, CycleTrack track, CycleTrack nextTrack)
    {
        mNumCorrectAnsForEntireBigBoss = 0;

        mObstacleSets = 0;

        SetState(CycleGameState.CONTENT_APPROACH);

        mNextObstacleDistance.Clear();


        distance += mCurrentSettings._CycleSpeed * _ContentSettings._CycleBrakeTime - .5f * _ContentSettings._CycleBrakeTime * _ContentSettings._CycleBrakeTime * ((mCurrentSettings._CycleSpeed - _ContentSettings._CycleSpeed) / _ContentSettings._CycleBrakeTime) +
                              _ContentSettings._BigBossDistance;

        if (distance > track.mSpline.mLinearLength)
        {
            distance -= track.mSpline.mLinearLength;

            if (nextTrack == null)
            {
                nextTrack = LoadTrack();
            }

            track = nextTrack;
        }
        UnityEngine.GameObject monsterObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(track._BigBoss);

        mMonster = monsterObj.GetComponent<CycleMonster>();
        mMonster.SetSpline(track.mSpline);
        mMonster.SetPosOnSpline(distance);
        mMonster.SetTartget(_CycleController.gameObject);
        mPlayMode = CycleGamePlayMode.BIGBOSS;
    }

    /// <summary>
    /// Places the pending boss prefab with the same distance rules as LoadMonster and LoadBigBoss,
    /// choosing the boss distance and play mode by type.
    /// </summary>
    void ApplyDynamicLoadedMonster(CycleMonsterType inBossType, float distance, CycleTrack track, CycleTrack nextTrack, UnityEngine.GameObject dynamicLoadedObj)
    {
        mObstacleSets = 0;

        SetState(CycleGameState.CONTENT_APPROACH);

        mNextObstacleDistance.Clear();
        if (inBossType == CycleMonsterType.BIG_BOSS)
        {
            mNumCorrectAnsForEntireBigBoss = 0;

            distance += mCurrentSettings._CycleSpeed * _ContentSettings._CycleBrakeTime - .5f * _ContentSettings._CycleBrakeTime * _ContentSettings._CycleBrakeTime * ((mCurrentSettings._CycleSpeed - _ContentSettings._CycleSpeed) / _ContentSettings._CycleBrakeTime) +
                              _ContentSettings._BigBossDistance;
        }
        else if (inBossType == CycleMonsterType.MINI_BOSS)
        {
            distance += mCurrentSettings._CycleSpeed * _ContentSettings._CycleBrakeTime - .5f * _ContentSettings._CycleBrakeTime * _ContentSettings._CycleBrakeTime * ((mCurrentSettings._CycleSpeed - _ContentSettings._CycleSpeed) / _ContentSettings._CycleBrakeTime) +
                              _ContentSettings._MonsterDistance;
        }

        if (distance > track.mSpline.mLinearLength)
        {
            distance -= track.mSpline.mLinearLength;

            if (nextTrack == null)
            {
                nextTrack = LoadTrack();
            }

            track = nextTrack;
        }

        // A copy is placed and activated, and the held inactive instance is destroyed;
        // mCurrMonsterSettings, set by LoadMonsterDynamic, then configures the copy.
        UnityEngine.GameObject monsterObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(dynamicLoadedObj);
        monsterObj.SetActiveRecursively(true);

        mMonster = monsterObj.GetComponent<CycleMonster>();
        mMonster.SetSpline(track.mSpline);
        mMonster.SetPosOnSpline(distance);

        if (inBossType == CycleMonsterType.BIG_BOSS)
        {
            mMonster.SetTartget(_CycleController.gameObject);
            mPlayMode = CycleGamePlayMode.BIGBOSS;
        }
        else if (inBossType == CycleMonsterType.MINI_BOSS)
        {
            mPlayMode = CycleGamePlayMode.MONSTER;
        }
      
        UnityEngine.Object.Destroy(mDynamicLoadedMonster);

        if (mMonster != null)
        {
            mMonster.ApplyCurrentSettings(mCurrMonsterSettings);
        }
    }

    /// <summary>
    /// Gameplay level 0 selects easy, 1 medium, and any other value hard.
    /// </summary>
    void InitCurSettings(CycleTrack inTrack)
    {
        if (CmLessonData.pGamePlayLevel == 0)
        {
            mCurrentSettings = inTrack._EasySettings;
        }
        else if (CmLessonData.pGamePlayLevel == 1)
        {
            mCurrentSettings = inTrack._MediumSettings;
        }
        else
        {
            mCurrentSettings = inTrack._HardSettings;
        }
    }

    void ApplyTracksColor(UnityEngine.Color inColor)
    {
        foreach (CycleTrack track in _TrackList)
        {
            if (track != null)
            {
                track.SetColor(inColor, false);
            }
        }
    }

    /// <summary>
    /// Sends the current question to the HUD and its answers to the monster; returns without
    /// changes once the index passes the end of the list.
    /// </summary>
    void DisplayQuestion()
    {
        string questionText = string.Empty;
        UnityEngine.Texture questionTexture = null;

		if (mContent.pQuestionList.Length <= mCurrentQuestionNum)
		{
			return ;
		}
		
        if (mContent.pQuestionList[mCurrentQuestionNum].pDisplayArea.pText != null &&
            mContent.pQuestionList[mCurrentQuestionNum].pDisplayArea.pText.Count > 0)
        {
            // Text parts are joined with single spaces.
            string text = mContent.pQuestionList[mCurrentQuestionNum].pDisplayArea.pText[0];

            for (int v = 1; v < mContent.pQuestionList[mCurrentQuestionNum].pDisplayArea.pText.Count; ++v)
            {
                text = text + " " + mContent.pQuestionList[mCurrentQuestionNum].pDisplayArea.pText[v];
            }

            questionText = text;
        }

        if (mContent.pQuestionList[mCurrentQuestionNum].pDisplayArea.pImage != null)
        {
            string fileName = mContent.pQuestionList[mCurrentQuestionNum].pDisplayArea.pImage["128x128"];
            // Images come from the lesson's asset bundle at the 128x128 size requested in
            // LoadContentFileReady.
            questionTexture = (UnityEngine.Texture)mAssets.Load(fileName);
        }

        // The text is always sent, empty when the question has only an image.
        _HUDObject.SendMessage("SetQuestion", questionText);
        if (questionTexture != null)
        {
            _HUDObject.SendMessage("SetQuestion", questionTexture);
        }
        mMonster.DisplayAnswers(mContent.pQuestionList[mCurrentQuestionNum].pAnswerList, _ContentSettings._BlankChangeTime, mAssets);
    }

    /// <summary>
    /// Input is blocked and the display timer started before the bounds check, so the timer runs
    /// even when no question is left to show.
    /// </summary>
    public void DisplayCorrectAnswer()
    {
        mIsAnswerInputEnabled = false;
        mCorrectAnswerDisplayTimer = _CorrectAnswerDispTime;
		
		if (mContent.pQuestionList.Length <= mCurrentQuestionNum)
		{
			return ;
		}

        int correctIndex = -1;

        List<CmAnswerItem> ansList = mContent.pQuestionList[mCurrentQuestionNum].pAnswerList;

        for (int i = 0; i < ansList.Count; ++i)
        {
            if (ansList [i].pbCorrect)
            {
                correctIndex = i;
                break;
            }
        }

        // NOTE: pAnswerList will always contain the correct answer
        if (correctIndex != -1)
        {
            if (mContent.pQuestionList[mCurrentQuestionNum].pDisplayArea.pText != null &&
               mContent.pQuestionList[mCurrentQuestionNum].pDisplayArea.pText.Count > 0)
            {
                string text = mContent.pQuestionList[mCurrentQuestionNum].pDisplayArea.pText[0];
                for (int i = 1; i < mContent.pQuestionList[mCurrentQuestionNum].pDisplayArea.pText.Count; ++i)
                {
                    text = text + " " + mContent.pQuestionList[mCurrentQuestionNum].pDisplayArea.pText[i];
                }

                // Question and answer parts are joined: question parts 3, x, 4, = and answer 12
                // show as 3 x 4 = 12.
                text = text + " " + ansList[correctIndex].pText[0];
                for (int i = 1; i < ansList[correctIndex].pText.Count; ++i)
                {
                    text = text + " " + ansList[correctIndex].pText[i];
                }

                mCycleHUD.SetQuestion(text);
            }
            else if (ansList[correctIndex].pImage != null)
            {
                // Without question text, the correct answer's image is shown instead.
                string fileName = ansList[correctIndex].pImage["128x128"];
                UnityEngine.Texture tex = (UnityEngine.Texture)mAssets.Load(fileName);

                if (tex != null)
                {
                    mCycleHUD.SetQuestion(tex);
                }
            }
        }

        mCycleHUD.UpdateCorrectAnswerDisplay(true);
    }

    /// <summary>
    /// Hit-tests the monster's answer arms at the given screen position, scores the answer and
    /// moves on; returns false when no arm was hit.
    /// </summary>
    public bool CheckForAnswer(UnityEngine.Vector2 position)
    {
        CycleMonsterArm clickedArm = mMonster.CheckForAnswer(position);

        if (clickedArm != null)
        {
            ++mNumAttempts;
            if (clickedArm._Correct)
            {
                mCM.SetResultSuccess(clickedArm._RK);

                ++mNumCorrect;
                ++mNumCorrectRound;
                ++mNumAnsweredCorrect;

                if (mPlayMode == CycleGamePlayMode.BIGBOSS)
                {
                    ++mNumCorrectAnsForEntireBigBoss;
                }

                // Past the required count, the count display is hidden.
                if (mNumAnsweredCorrect <= _NumOfAnsReqForMonster)
                {
                    mCycleHUD.SetQuestsAnsweredData(mNumAnsweredCorrect + "/" + _NumOfAnsReqForMonster);
                }
                else
                {
                    mCycleHUD.SetQuestAnsweredUi(false);
                }

                mCycleHUD.UpdateMultiplierBar(mNumAnsweredCorrect);

                mMonster.AwardCorrectAnswerPoints(clickedArm, mCycleHUD.GetPointMultiplier());
            }
            else
            {
                mCycleHUD.UpdateHealth(_WrongAnswerHealthValue);

                mCM.SetResultFailure(clickedArm._RK);

                // A wrong answer costs health and, while lives remain, shows the correct answer;
                // Update moves on when that display ends.
                if (_Lives > 0)
                {
                    DisplayCorrectAnswer();
                }
            }

            // The index advances either way, and only a correct answer goes straight on to the
            // next question.
            ++mCurrentQuestionNum;

            if (clickedArm._Correct)
            {
                DisplayNextQuestion();
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// Needs health and lives left. With questions remaining the next one shows; once
    /// mMinNumQuestionsPerRound have been asked, a big boss moves to its next action and a mini
    /// boss ends as a success.
    /// </summary>
    public void DisplayNextQuestion()
    {
        mIsAnswerInputEnabled = true;

        if (mCycleHUD.GetHealth() > 0 && _Lives > 0)
        {
            if (mCurrentQuestionNum < mMinNumQuestionsPerRound)
            {
                DisplayQuestion();
            }
            else if (mPlayMode == CycleGamePlayMode.BIGBOSS)
            {
                ProcessBigBossGameModeChange();
            }
            else
            {
                ProcessMonsterGameOver(true);
            }
        }
    }

    /// <summary>
    /// Called when the HUD timer runs out: blocks answers and hides them, then decides the math
    /// result or moves a big boss on.
    /// </summary>
    public override void OnTimeUp()
    {
        mIsAnswerInputEnabled = false;

        if (mMonster != null)
        {
            mMonster.HideAnsTextsOnAllArms(true);
        }

        if (IsInMathState() && (mState == CycleGameState.CONTENT_SLOWING || mState == CycleGameState.CONTENT_NORMAL))
        {
            _HUDObject.SendMessage("SetQuestion", string.Empty);
            _HUDObject.SendMessage("RemoveQuestionTexture", null, UnityEngine.SendMessageOptions.DontRequireReceiver);
            SnChannel.StopPool("SFX_Time");
            // With too few correct answers, HUD health is lowered by 100 and the flag makes the
            // respawn end the monster as a failure.
            if (mNumAnsweredCorrect < _NumOfAnsReqForMonster)
            {
                _HUDObject.SendMessage("RemoveQuestionText", string.Empty);
                mTimeUpTotalHealthLoss = true;
                mCycleHUD.UpdateHealth(-100);
            }
            else
            {
                if (_BossDefeatSound != null)
                {
                    SnChannel.Play(_BossDefeatSound, "SFX_Pool", 0, true);
                }

                // The defeat animation plays for a mini boss, or for a big boss whose current
                // action is escape; without an animation, the ending runs at once.
                bool animPlayed = false;

                if (mPlayMode == CycleGamePlayMode.MONSTER)
                {
                    animPlayed = mMonster.PlayAnim(MonsterAnimType.DEFEAT, UnityEngine.WrapMode.ClampForever);
                }
                else if (mPlayMode == CycleGamePlayMode.BIGBOSS)
                {
                    if (mMonster.IsCurActionEscape())
                    {
                        animPlayed = mMonster.PlayAnim(MonsterAnimType.DEFEAT, UnityEngine.WrapMode.ClampForever);
                    }
                }

                if (!animPlayed)
                {
                    ProcessGameOver(true);
                }
            }
        }
        else if (mPlayMode == CycleGamePlayMode.BIGBOSS)
        {
            // Outside math, a big boss's timer only moves it to the next action when it is not in
            // rapid fire, not still approaching and not on its way to a later math action.
            if (mState != CycleGameState.CONTENT_APPROACH && mMonster != null && mMonster.getCurrentAction() != CycleMonsterActions.RAPID_FIRE && !mWaitForMath)
            {
                ProcessBigBossGameModeChange();
            }
        }
    }

    public void ProcessGameOver(bool reqQuestsAnsweredInTime)
    {
        if (mPlayMode == CycleGamePlayMode.BIGBOSS)
        {
            ProcessBigBossGameModeChange();
        }
        else
        {
            ProcessMonsterGameOver(reqQuestsAnsweredInTime);
        }
    }

    /// <summary>
    /// Ends a mini boss: closes the content round, records mastery, removes the monster, pays the
    /// reward tier and shows the result dialog.
    /// </summary>
    public void ProcessMonsterGameOver(bool reqQuestsAnsweredInTime)
    {
        mCM.EndRound(true);
        if (CmLessonData.pCurMastered)
        {
            MasteryData.AddLesson(CmLessonData.pActivityID, CmLessonData.pLessonID);
        }

        if (mMonster != null)
        {
            UnityEngine.Object.Destroy(mMonster.gameObject);
        }
        mMonster = null;

        bool isAllThemeUnlocked = false;

        ++mNumMonstersPerLevel;
        string remark = string.Empty;
        int effBlastEarn = 0;
        int effBonusGive = 0;

        // The first tier met pays, and its bonus points are added to the score.
        foreach (CycleContentRewardSettings curReward in _ContentRewardSettings)
        {
            if (mNumCorrectRound >= curReward._NumCorrect)
            {
                remark = StringTable.GetStringData(curReward._TitleID, curReward._Title);
                effBlastEarn = curReward._BlastsEarned;
                effBonusGive = curReward._BonusPoints;
                mCycleHUD.AddScore(effBonusGive);
                break;
            }
        }

        if (isAllThemeUnlocked)
        {
            if (mCurrentSettings._DifficultyMode == CycleDifficultyMode.HYPER)
            {
                remark = StringTable.GetStringData(_ContentSettings._HyperModeTextID, _ContentSettings._HyperModeText);
            }
            else
            {
                remark = StringTable.GetStringData(_ContentSettings._LevelUpTextID, _ContentSettings._LevelUpText);
            }
        }

        // Blasts earned are added, capped at _MaxBlasts.
        if (effBlastEarn > 0)
        {
            _CycleController._NumBlasts = UnityEngine.Mathf.Min(_MaxBlasts, _CycleController._NumBlasts + effBlastEarn);
            _HUDObject.SendMessage("SetBlasts", _CycleController._NumBlasts);
        }

        if (reqQuestsAnsweredInTime)
        {
            _HUDObject.SendMessage("RemoveQuestionText", string.Empty);
            _HUDObject.SendMessage("RemoveQuestionTexture", null, UnityEngine.SendMessageOptions.DontRequireReceiver);
            _HUDObject.SendMessage("SlideContent", false);
            SetState(CycleGameState.CONTENT_DIALOG);


            // With the quota met, the result dialog stays for its visible time; otherwise
            // mTweenTime 0 closes CONTENT_DIALOG on its next frame and play accelerates on.
            mTweenTime = _UiEndMonsterDB._VisibleTime;
            _UiEndMonsterDB.Show(remark, effBlastEarn, mNumCorrectRound, effBonusGive);

            AnalyticAgent.LogEvent("ContentSuccess", "Topic:" + CmLessonData.pLessonDisplayName);
        }
        else
        {
            _HUDObject.SendMessage("RemoveQuestionText", string.Empty);
            _HUDObject.SendMessage("RemoveQuestionTexture", null, UnityEngine.SendMessageOptions.DontRequireReceiver);
            _HUDObject.SendMessage("SlideContent", false);
            SetState(CycleGameState.CONTENT_DIALOG); 
            mTweenTime = 0f; 
        }

        // The next question set loads for the following monster.
        LoadContent();

        mPlayMode = CycleGamePlayMode.NORMAL;
    }

    /// <summary>
    /// Ends the round, removes the boss and waits _AfterBigBossDeathDelayTime in AFTER_BOSS_WAIT
    /// with the HUD disabled.
    /// </summary>
    public void ProcessBigBossGameOver()
    {
        mCM.EndRound(true);
        if (CmLessonData.pCurMastered)
        {
            MasteryData.AddLesson(CmLessonData.pActivityID, CmLessonData.pLessonID);
        }

        if (mMonster != null)
        {
            UnityEngine.Object.Destroy(mMonster.gameObject);
        }

        mMonster = null;

        mBigBossAfterDeathDelayTimer = _AfterBigBossDeathDelayTime;
        SetState(CycleGameState.AFTER_BOSS_WAIT);

        mCycleHUD.SetDisabled(true);
    }

    /// <summary>
    /// mLevelUp is set just before the remark check, so the remark is always the level-up or hyper
    /// text; mNumMonstersPerLevel restarts the mini boss count.
    /// </summary>
    void OnBigBossAfterDeathDelayTimeOut()
    {
        mCycleHUD.SetDisabled(false);

        UpdateNumMonstersHitted();

        mLevelUp = true;
        mNumMonstersPerLevel = 0;

        string remark = string.Empty;
        int effBlastEarn = 0;
        int effBonusGive = 0;

        foreach (CycleContentRewardSettings curReward in _ContentRewardSettings)
        {
            if (mNumCorrectAnsForEntireBigBoss >= curReward._NumCorrect)
            {
                remark = StringTable.GetStringData(curReward._TitleID, curReward._Title);
                effBlastEarn = curReward._BlastsEarned;
                effBonusGive = curReward._BonusPoints;
                mCycleHUD.AddScore(effBonusGive);
                break;
            }
        }

        if (mLevelUp)
        {
            if (mCurrentSettings._DifficultyMode == CycleDifficultyMode.HYPER)
            {
                remark = StringTable.GetStringData(_ContentSettings._HyperModeTextID, _ContentSettings._HyperModeText);
            }
            else
            {
                remark = StringTable.GetStringData(_ContentSettings._LevelUpTextID, _ContentSettings._LevelUpText);
            }
        }

        if (effBlastEarn > 0)
        {
            _CycleController._NumBlasts = UnityEngine.Mathf.Min(_MaxBlasts, _CycleController._NumBlasts + effBlastEarn);
            _HUDObject.SendMessage("SetBlasts", _CycleController._NumBlasts);
        }

        _HUDObject.SendMessage("RemoveQuestionText", string.Empty);
        _HUDObject.SendMessage("RemoveQuestionTexture", null, UnityEngine.SendMessageOptions.DontRequireReceiver);
        _HUDObject.SendMessage("SlideContent", false);
        SetState(CycleGameState.CONTENT_DIALOG);

        mTweenTime = _UiBigBossEndDB._VisibleTime;
        _UiEndMonsterDB.Show(remark, effBlastEarn, mNumCorrectAnsForEntireBigBoss, effBonusGive);

        _CycleController._AllowInput = false;

        mNumCorrectAnsForEntireBigBoss = 0;
    }

    /// <summary>
    /// Moves the big boss to its next action and sets the game up for it: leaving math hides the
    /// content panel, leaving rapid fire ends boss fight mode, and the new action decides the
    /// state.
    /// </summary>
    public void ProcessBigBossGameModeChange()
    {
        mNumAnsweredCorrect = 0;
        mCycleHUD.SetQuestsAnsweredData(mNumAnsweredCorrect + "/" + _NumOfAnsReqForMonster);
        mCycleHUD.SetMultiplierBar(_NumOfAnsReqForMonster);

        // Remark: end round for every end round (BAD)
        if (mState != CycleGameState.BOSS_FIRING)
        {
            // The round ends and new content loads, except when the change comes from BOSS_FIRING.
            mCM.EndRound(true);
            LoadContent();
        }

        if (mMonster != null)
        {
            CycleMonsterActions curAction = mMonster.getCurrentAction();

            if (curAction == CycleMonsterActions.MATH)
            {
                _HUDObject.SendMessage("RemoveQuestionText", string.Empty);
                _HUDObject.SendMessage("RemoveQuestionTexture", null, UnityEngine.SendMessageOptions.DontRequireReceiver);
                _HUDObject.SendMessage("SlideContent", false);
            }
            else if (curAction == CycleMonsterActions.RAPID_FIRE)
            {
                _CycleController.SwithStateBossFight(false);
            }

            mMonster.TransitToNextAction();

            CycleMonsterActions nextAction = mMonster.getCurrentAction();
            int duration = mMonster.getCurrentActionTimer();

            switch (nextAction)
            {
                case CycleMonsterActions.IDLE:
                    {
                        break;
                    }
                case CycleMonsterActions.MATH:
                    {
                        // Only a math action after the first sets mWaitForMath, which holds the
                        // timers back until StartContentQuick begins it.
                        if (mMonster.IsCurActionOtherThanFirstMath())
                            mWaitForMath = true;
                        break;
                    }
                case CycleMonsterActions.RAPID_FIRE:
                    {
                        mCycleHUD.SlideLivesItem(true);
                        SetState(CycleGameState.BOSS_FIRING);
                       

                        _CycleController._AllowInput = true;
                        _CycleController.SwithStateBossFight(true);

                        // The action's own duration is used, except on the first rapid fire, when
                        // the info panel's duration comes first.
                        mGameStateTimer = duration;
                        if (!mRapidFireInfoTriggered)
                        {
                            mRapidFireInfoTriggered = true;
                            mRapidFireInfoActive = true;
                            _HUDObject.SendMessage("ShowRapidFireInfo", true);
                            mGameStateTimer = _RapidFireInfoDuration;
                        }
                        break;
                    }
                case CycleMonsterActions.ESCAPE:
                    {
                        // An escape ends the big boss.
                        ProcessBigBossGameOver();
                        break;
                    }
            }
        }
    }

    void ProcessLevelUp()
    {
        SetState(CycleGameState.CONTENT_ACCELERATE);
        _HUDObject.SendMessage("Slide", true);
        if (_CycleGoSound != null)
        {
            SnChannel.Play(_CycleGoSound, "SFX_Pool", true);
        }
    }

    /// <summary>
    /// Counts a completed level and starts the theme change; the result is always true.
    /// </summary>
    bool ProcessThemeChange()
    {
        ++mNumLevelsCompleted;

        NextTrack(true);

        return true;
    }

    /// <summary>
    /// Mathf.Lerp clamps 100 to 1, so speed jumps straight to content speed. With game speed above
    /// content speed, CONTENT_SLOWING brakes for one more frame, drops below content speed and
    /// shows the question.
    /// </summary>
    public void StartContentQuick()
    {
        mWaitForMath = false;
        mNumAnsweredCorrect = 0;

        _CycleController._AllowInput = false;
        mIsAnswerInputEnabled = true;

        SetState(CycleGameState.CONTENT_SLOWING);

        _CycleController.SetSpeed(UnityEngine.Mathf.Lerp(mCurrentSettings._CycleSpeed, _ContentSettings._CycleSpeed, 100));

        _HUDObject.SendMessage("Slide", false);
        _HUDObject.SendMessage("SlideContent", true);

        mTweenTime = 0;

        mCycleHUD.ShowGameTime(true, mCycleHUD._MaxTimeDur);
    }

    void UpdateNumMonstersHitted()
    {
        if (mCurrentSettings._DifficultyMode == CycleDifficultyMode.HYPER)
        {
            return;
        }
        ++mNumMonsters;
    }

    /// <summary>
    /// Every _NumOfLevelsToChangeDifficulty counted bosses, difficulty steps up on the next theme,
    /// the count restarts and the theme gets _Color1; otherwise the level stays, on the new track's
    /// settings, with _Color2. With 3 here and mNumMonsters 3, EASY becomes MEDIUM.
    /// </summary>
    private void UpdateGamePlaySettings(UnityEngine.GameObject newThemeGameObj)
    {
        CycleTrack nextTrack = newThemeGameObj.GetComponent<CycleTrack>();
        UnityEngine.Color newColor;

        if ((mNumMonsters > 0) && (mNumMonsters % _NumOfLevelsToChangeDifficulty == 0))
        {
            if (mCurrentSettings._DifficultyMode == CycleDifficultyMode.EASY)
            {
                mCurrentSettings = nextTrack._MediumSettings;
            }
            else if (mCurrentSettings._DifficultyMode == CycleDifficultyMode.MEDIUM)
            {
                mCurrentSettings = nextTrack._HardSettings;
            }
            else if (mCurrentSettings._DifficultyMode == CycleDifficultyMode.HARD)
            {
                // HYPER has no step up. UpdateNumMonstersHitted stops counting in HYPER, and the
                // counter was zeroed on entering it, so this branch is not reached again there.
                mCurrentSettings = nextTrack._HyperSettings;
            }
            mNumMonsters = 0;

            newColor = mCurrentSettings._Color1;
        }
        else
        {
            if (mCurrentSettings._DifficultyMode == CycleDifficultyMode.EASY)
            {
                mCurrentSettings = nextTrack._EasySettings;
            }
            else if (mCurrentSettings._DifficultyMode == CycleDifficultyMode.MEDIUM)
            {
                mCurrentSettings = nextTrack._MediumSettings;
            }
            else if (mCurrentSettings._DifficultyMode == CycleDifficultyMode.HARD)
            {
                mCurrentSettings = nextTrack._HardSettings;
            }
            else if (mCurrentSettings._DifficultyMode == CycleDifficultyMode.HYPER)
            {
                mCurrentSettings = nextTrack._HyperSettings;
            }
            newColor = mCurrentSettings._Color2;
        }

        foreach (CycleTrack track in _TrackList)
        {
            if (track != null)
            {
                track.SetColor(newColor, true);
            }
        }
    }

    /// <summary>
    /// Taps answer only during questions, with input enabled and the game unpaused; y is flipped
    /// against the screen height before the hit test that desktop clicks reach with
    /// Input.mousePosition.
    /// </summary>
    public void OnTap(int intFingers, UnityEngine.Vector2 vecPosition)
    {
        if (mState == CycleGameState.CONTENT_NORMAL && mIsAnswerInputEnabled && !_Paused)
        {
            UnityEngine.Vector2 screenPos = new UnityEngine.Vector2(vecPosition.x, UnityEngine.Screen.height - vecPosition.y);
            CheckForAnswer(screenPos);
        }
    }

    public static bool IsItemAvailable(int itemID)
    {
        return CommonInventoryDataOffline.pInstance.IsItemPurchased("" + itemID);
    }

    /// <summary>
    /// Scans every locked theme and keeps the last one that is purchased, moving it to the end of
    /// the unlocked list so that NextTrack loads it, and adding it to the inventory if it is
    /// missing.
    /// </summary>
    bool ProcessUnlockNextTheme()
    {
        if (mLockedTrackList.Count > 0)
        {
            CycleThemeData unlocked = null;
            for (int i = 0; i < mLockedTrackList.Count; ++i)
            {
                if (IsItemAvailable(mLockedTrackList[i]._InventoryID))
                {
                    unlocked = mLockedTrackList[i];
                }
            }

            if (unlocked != null)
            {
                mLockedTrackList.Remove(unlocked);
                mUnlockedTrackList.Add(unlocked);

                if (CommonInventoryDataOffline.pInstance.FindItem(unlocked._InventoryID) == null)
                {
                    CommonInventoryDataOffline.pInstance.AddItem(unlocked._InventoryID, true);
                }

                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// With initial false, the last theme moves to the front; with initial true, theme 0 moves to
    /// the end. The rest are reshuffled only when mRandIndex has wrapped to 0.
    /// </summary>
    void RandomizeThemes(bool initial)
    {
        if (mRandIndex >= mUnlockedTrackList.Count || initial)
        {
            mRandIndex = 0;
        }

        CycleThemeData firstTheme = _TrackPieceData[0];
        CycleThemeData newestTheme = mUnlockedTrackList[mUnlockedTrackList.Count - 1];

        if (initial)
        {
            mUnlockedTrackList.Remove(firstTheme);
        }
        else
        {
            mUnlockedTrackList.Remove(newestTheme);
        }

        CycleThemeData[] tempList = mUnlockedTrackList.ToArray();

        if (mRandIndex == 0)
        {
            UtUtilities.Shuffle<CycleThemeData>(tempList);
        }

        mUnlockedTrackList.Clear();

        if (!initial)
        {
            mUnlockedTrackList.Add(newestTheme);
        }


        for (int i = 0; i < tempList.Length; ++i)
        {
            mUnlockedTrackList.Add(tempList[i]);
        }

        if (initial)
        {
            mUnlockedTrackList.Add(firstTheme);
        }

        ++mRandIndex;
    }

    public void ShowInventory(bool isVisible, UnityEngine.GameObject messageObject)
    {
        if (isVisible == false)
            mInventoryMsgObject = null;
        else
            mInventoryMsgObject = messageObject;

        mCycleHUD.SetVisibility(!isVisible);
        ShowInventory(isVisible);
    }

    /// <summary>
    /// Hiding destroys the inventory instance, which an earlier show must have loaded.
    /// </summary>
    public void ShowInventory(bool isVisible)
    {
        _LessonMenu.SetVisibility(!isVisible);
        if (isVisible)
        {
            LoadInventoryResource();
        }
        else
        {
            UnityEngine.Object.Destroy(mCycleInvMenu.gameObject);
            mCycleInvMenu = null;
        }
    }

    bool IsInMathState()
    {
        if (mPlayMode == CycleGamePlayMode.MONSTER)
        {
            return true;
        }
        else if (mPlayMode == CycleGamePlayMode.BIGBOSS)
        {
            if (mMonster != null && mMonster.IsInMathAction())
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Loads only when the theme differs or the current one is not ready. The old theme's boss
    /// bundles are unloaded while mCurrTrackData still points to it, and the old data becomes
    /// mPrevTrackData so LoadTrack() can use it meanwhile; a ready, unchanged theme gets the
    /// callback at once.
    /// </summary>
    public void LoadTrack(CycleThemeData themeData, CycleTrackLoadEventHandler inCallback)
    {
        if (mCurrTrackData != themeData || (mCurrTrackData != null && !mCurrTrackData.pIsReady))
        {
            UnLoadMonsterBundles(CycleMonsterType.MINI_BOSS);
            UnLoadMonsterBundles(CycleMonsterType.BIG_BOSS);

            mPrevTrackData = mCurrTrackData;
            mCurrTrackData = themeData;

            mCurrTrackData.Load(inCallback);
        }
        else
        {
            inCallback(mCurrTrackData);
        }
    }

    public bool OnBigBossEndDBOkBtnClick()
    {
        return ProcessThemeChange();
    }

    void DestroyAllObstacles()
    {
        foreach (CycleBaseObstacle curObstacle in _ObstacleList)
        {
            if (curObstacle != null)
            {
                UnityEngine.Object.Destroy(curObstacle.gameObject);
            }
        }

        _ObstacleList.Clear();
    }

    /// <summary>
    /// Each XML is requested only while its array is still empty and its path is set; an empty path
    /// skips it.
    /// </summary>
    public void InitMonsterSettings()
    {
        if (mMonsterSettings == null && _MonsterSettingsXML.Length > 0)
        {
            RsResourceManager.Load(_MonsterSettingsXML, MonsterXmlLoadEventHandler);
        }
        if (mCycleLessonData == null && _LessonDataSettingsXML.Length > 0)
        {
            RsResourceManager.Load(_LessonDataSettingsXML, LessonDataXmlLoadEventHandler);
        }
    }

    /// <summary>
    /// Deserializes the monster settings array from XML text. On error it only logs, leaving
    /// mMonsterSettings null, which holds the countdown back when _UseMonsterSettingsXML is set.
    /// </summary>
    public void MonsterXmlLoadEventHandler(string inURL, RsResourceLoadEvent inEvent, float inProgress, object inObject)
    {
        switch (inEvent)
        {
            case RsResourceLoadEvent.COMPLETE:
                {
                    if (inObject != null)
                    {
                        StringReader xmlStream = new StringReader((string)inObject);

                        using (xmlStream)
                        {
                            XmlSerializer xmlSerializer = new XmlSerializer(typeof(CycleMonsterSettings[]));
                            mMonsterSettings = (CycleMonsterSettings[])xmlSerializer.Deserialize(xmlStream);
                        }
                    }
                    break;
                }
            case RsResourceLoadEvent.ERROR:
                {
                    UtDebug.LogError("Monster settings missing!!!");
                    break;
                }
        }
    }

    /// <summary>
    /// Deserializes the lesson data array the same way; on error mCycleLessonData stays null, and
    /// the countdown in Update keeps waiting for it.
    /// </summary>
    public void LessonDataXmlLoadEventHandler(string inURL, RsResourceLoadEvent inEvent, float inProgress, object inObject)
    {
        switch (inEvent)
        {
            case RsResourceLoadEvent.COMPLETE:
                {
                    if (inObject != null)
                    {
                        StringReader xmlStream = new StringReader((string)inObject);

                        using (xmlStream)
                        {
                            XmlSerializer xmlSerializer = new XmlSerializer(typeof(CycleLessonData[]));
                            mCycleLessonData = (CycleLessonData[])xmlSerializer.Deserialize(xmlStream);
                        }
                    }
                    break;
                }
            case RsResourceLoadEvent.ERROR:
                {
                    UtDebug.LogError("Lesson data settings missing!!!");
                    break;
                }
        }
    }

    /// <summary>
    /// Returns the first entry matching the current theme, difficulty and boss type, or null while
    /// the settings array or the theme data is missing.
    /// </summary>
    public CycleMonsterSettings GetCurrMonsterSettings(CycleMonsterType inBossType)
    {		
        if (mMonsterSettings != null && mCurrTrackData != null)
        {		
            foreach (CycleMonsterSettings curMosterSetting in mMonsterSettings)
            {			
                if (curMosterSetting.Theme == mCurrTrackData._Theme &&
                    curMosterSetting.DifficultyMode == mCurrentSettings._DifficultyMode &&
                    curMosterSetting.BossType == inBossType)
                {
                    return curMosterSetting;
                }
            }
        }
		
        return null;
    }

    /// <summary>
    /// MonsterGeometry is a three-part path: the bundle path comes from the first two parts and the
    /// asset name from the third.
    /// </summary>
    public void CacheMonster(CycleMonsterType inBossType)
    {
        mCurrMonsterSettings = GetCurrMonsterSettings(inBossType);

        if (mCurrMonsterSettings != null && mCurrMonsterSettings.MonsterGeometry != null &&
            mCurrMonsterSettings.MonsterGeometry.Length > 0)
        {
            string[] cItemStrs = mCurrMonsterSettings.MonsterGeometry.Split('/');
            UnityEngine.Debug.Log("monster loading URL:" + cItemStrs[0] + "/" + cItemStrs[1]);
            if (inBossType == CycleMonsterType.BIG_BOSS)
            {
                RsResourceManager.LoadAssetFromBundle(cItemStrs[0] + "/" + cItemStrs[1], cItemStrs[2],
                                  BossCachedEventHandler, typeof(UnityEngine.GameObject));
            }
            else
            {
                RsResourceManager.LoadAssetFromBundle(cItemStrs[0] + "/" + cItemStrs[1], cItemStrs[2],
                                  MonsterCachedEventHandler, typeof(UnityEngine.GameObject));
            }
        }
    }

    /// <summary>
    /// Keeps an inactive instance to be copied later by LoadMonsterDynamic.
    /// </summary>
    public void MonsterCachedEventHandler(string inURL, RsResourceLoadEvent inEvent, float inProgress, System.Object inObject)
    {
        switch (inEvent)
        {
            case RsResourceLoadEvent.COMPLETE:
                {
                    mCachedMonster = ((UnityEngine.GameObject)UnityEngine.Object.Instantiate((UnityEngine.GameObject)inObject));
					 mCachedMonster.SetActiveRecursively(false);
                    break;
                }
            case RsResourceLoadEvent.ERROR:
                {
                    UnityEngine.Debug.LogError("Monster asset loading failed");
                    break;
                }
        }
    }

    public void BossCachedEventHandler(string inURL, RsResourceLoadEvent inEvent, float inProgress, System.Object inObject)
    {
        switch (inEvent)
        {
            case RsResourceLoadEvent.COMPLETE:
                {
					
                    mCachedBigBoss = ((UnityEngine.GameObject)UnityEngine.Object.Instantiate((UnityEngine.GameObject)inObject));
					mCachedBigBoss.SetActiveRecursively(false);
                    break;
                }
            case RsResourceLoadEvent.ERROR:
                {
                    UnityEngine.Debug.LogError("Monster asset loading failed");
                    break;
                }
        }
    }

    /// <summary>
    /// Unloads the bundle of the current theme's boss of that type, and also updates
    /// mCurrMonsterSettings.
    /// </summary>
    public void UnLoadMonsterBundles(CycleMonsterType inBossType)
    {
        UnityEngine.Debug.Log("UnLoadMonsterBundles ********* " + inBossType);
        mCurrMonsterSettings = GetCurrMonsterSettings(inBossType);
        if (mCurrMonsterSettings != null && mCurrMonsterSettings.MonsterGeometry != null && mCurrMonsterSettings.MonsterGeometry.Length > 0)
        {
            string[] cItemStrs = mCurrMonsterSettings.MonsterGeometry.Split('/');
            RsResourceManager.Unload(cItemStrs[0] + "/" + cItemStrs[1]);
        }
    }

    public void LoadMonsterDynamic(CycleMonsterType inBossType)
    {
        // With caching, the prefab copied here was created earlier by CacheMonsterObjects. While
        // that copy is missing (its load not finished, or no settings), it goes as without caching.
        if (_CacheMonsterInstances == true && (inBossType == CycleMonsterType.BIG_BOSS ? mCachedBigBoss : mCachedMonster) != null)
        {
            mCurrMonsterSettings = GetCurrMonsterSettings(inBossType);
            if (inBossType == CycleMonsterType.BIG_BOSS)
            {
                mDynamicLoadedMonster = ((UnityEngine.GameObject)UnityEngine.Object.Instantiate(mCachedBigBoss));
            }
            else
            {
                mDynamicLoadedMonster = ((UnityEngine.GameObject)UnityEngine.Object.Instantiate(mCachedMonster));
            }
            mDynamicLoadedMonster.SetActiveRecursively(false);
        }
        else
        {
            // Without caching, the state becomes BOSS_LOADING until MonsterDownloadEventHandler
            // stores the instance.
            mCurrMonsterSettings = GetCurrMonsterSettings(inBossType);
            if (mCurrMonsterSettings != null)
            {
                if (mCurrMonsterSettings.MonsterGeometry != null && mCurrMonsterSettings.MonsterGeometry.Length > 0)
                {
                    SetState(CycleGameState.BOSS_LOADING);

                    string[] cItemStrs = mCurrMonsterSettings.MonsterGeometry.Split('/');
                    UnityEngine.Debug.Log("monster loading URL:" + cItemStrs[0] + "/" + cItemStrs[1]);
                    RsResourceManager.LoadAssetFromBundle(cItemStrs[0] + "/" + cItemStrs[1], cItemStrs[2],
                                      MonsterDownloadEventHandler, typeof(UnityEngine.GameObject));
                }
            }
            else
            {
                // Without settings for this theme and difficulty, the monster is skipped and play
                // continues at full speed, the sets counted again towards the next one.
                mObstacleSets = 0;
                ProcessLevelUp();
                UnityEngine.Debug.LogError("In LoadMonsterDynamic(), mCurrMonsterSettings:" + mCurrMonsterSettings);
            }
        }
    }

    /// <summary>
    /// On an error the boss is skipped by accelerating back into play.
    /// </summary>
    public void MonsterDownloadEventHandler(string inURL, RsResourceLoadEvent inEvent, float inProgress, System.Object inObject)
    {
        switch (inEvent)
        {
            case RsResourceLoadEvent.COMPLETE:
                {
                    mDynamicLoadedMonster = ((UnityEngine.GameObject)UnityEngine.Object.Instantiate((UnityEngine.GameObject)inObject));
					mDynamicLoadedMonster.SetActiveRecursively(false);
                    break;
                }
            case RsResourceLoadEvent.ERROR:
                {
                    ProcessLevelUp();
                    UnityEngine.Debug.LogError("Monster asset loading failed");
                    break;
                }
        }
    }

    /// <summary>
    /// True only while a boss is in rapid fire and not moving to its target.
    /// </summary>
    bool IsBigBossInRapidFireMode()
    {
        if (mMonster != null && mMonster.getCurrentAction() == CycleMonsterActions.RAPID_FIRE && mMonster._State != CycleMonsterState.MOVE_TARGET)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// mPrevState is updated only from live states, so a death keeps the state to resume after
    /// respawn: CONTENT_NORMAL, then DEATH_SPIN, then DEAD leaves mPrevState at CONTENT_NORMAL.
    /// </summary>
    void SetState(CycleGameState inState)
    {
        if (mState != CycleGameState.DEAD && mState != CycleGameState.DEATH_SPIN)
        {
            mPrevState = mState;
        }
        mState = inState;
    }

    /// <summary>
    /// While a boss is active in questions or during a death, its answer texts hide while paused
    /// and show again on resume.
    /// </summary>
    public override void PauseGame(bool t)
    {
        base.PauseGame(t);

        if (mPlayMode != CycleGamePlayMode.NORMAL)
        {
            if (mState == CycleGameState.CONTENT_NORMAL ||
                mState == CycleGameState.DEATH_SPIN ||
                mState == CycleGameState.DEAD
                )
            {
                if (mMonster != null)
                {
                    mMonster.HideAnsTextsOnAllArms(_Paused);
                }
            }
        }
    }
    /////////////////////////////////////////SERVICE CALLS/////////////////////////////////////////

    public string GiveRegistrationBonus()
    {
        // Pays the registration rewards once per user. The flag is stored before paying, so a
        // later call returns null even when nothing was given.
        string regMsg = null;
        bool rewardGiven = false;
        // A user whose flag was never stored reads as 0 and qualifies.
        if (UserInfo.pInstance != null && UnityEngine.PlayerPrefs.GetInt(UserInfo.pInstance.UserID + "REG_BONUS") != 1)
        {
            UnityEngine.PlayerPrefs.SetInt(UserInfo.pInstance.UserID + "REG_BONUS", 1);

            RegisterMsg regMonetizationMessage = MonetizationData.GetMonetizationRegisterMessage();
            if (regMonetizationMessage != null && regMonetizationMessage.rewardlist != null
                     && regMonetizationMessage.rewardlist.Length > 0)
            {
                regMsg = _RegMsgBonusGeneric.GetLocalizedString() + "\n\n";
                for (int i = 0; i < regMonetizationMessage.rewardlist.Length; ++i)
                {
                    switch (regMonetizationMessage.rewardlist[i].rewardItem)
                    {
                        case "credits":
                            {
                                #region credit bonus calculation
                                // Credits go to the per-user Coins preference: 50 stored and an
                                // amount of 20 give 70.
                                int coins = UnityEngine.PlayerPrefs.GetInt(UserInfo.pInstance.UserID + "Coins");
                                coins += regMonetizationMessage.rewardlist[i].amount;
                                UnityEngine.PlayerPrefs.SetInt(UserInfo.pInstance.UserID + "Coins", coins);


                                regMsg = regMsg + (_TxtCredits.GetLocalizedString() + regMonetizationMessage.rewardlist[i].amount + "\n");
                                rewardGiven = true;
                                #endregion
                                break;
                            }
                        case "shots":
                            {
                                #region shot bonus calculation

                                // Shot modes already unlocked are skipped, and do not set
                                // rewardGiven.
                                if (_CycleController.IsWeaponModeUnlocked(regMonetizationMessage.rewardlist[i].rewardItemId) == false)
                                {
                                    CycleWeaponModeUnlockData weaponData = _CycleController.GetWeaponModeData(regMonetizationMessage.rewardlist[i].rewardItemId);
                                    _CycleController.UnlockWeaponMode(regMonetizationMessage.rewardlist[i].rewardItemId);
                                    regMsg = regMsg + StringTable.GetStringData(weaponData._ShotNameID, weaponData._ShotName) + "\n";
                                    rewardGiven = true;
                                }
                                #endregion
                                break;
                            }
                        case "weapons":
                            {
                                // Weapon rewards add nothing here.
                                break;
                            }
                    }
                }
            }
        }
        // Returns the message only if at least one reward was given.
        if (rewardGiven)
        {
            return regMsg;
        }
        return null;
    }
    #region Helper Functions

    /// <summary>
    /// Returns the first theme whose weapon id matches, else null; GetWeaponRelatedThemeId below
    /// returns -1 the same way.
    /// </summary>
    public UnityEngine.Texture GetWeaponRelatedThemeIcon(int weaponID)
    {
        foreach (CycleThemeData data in _TrackPieceData)
        {
            if (data._WeaponID == weaponID)
            {
                return data._Icon;
            }
        }
        return null;
    }

    public int GetWeaponRelatedThemeId(int weaponID)
    {
        foreach (CycleThemeData data in _TrackPieceData)
        {
            if (data._WeaponID == weaponID)
            {
                return data._InventoryID;
            }
        }
        return -1;
    }

    /// <summary>
    /// The remaining touch callbacks belong to ITouchCallback and do nothing.
    /// </summary>
    public void OnTouch()
    {
    }

    public void OnFingerUp(int inFingerID, UnityEngine.Vector2 inVecPosition)
    {
    }

    public void OnFingerDown(int inFingerId, UnityEngine.Vector2 inVecPosition)
    {
    }

    public void OnFlick(int inFingerID, UnityEngine.Vector2 inVecPosition, UnityEngine.Vector2 inDeltaPos, int inDirection, int inMagnitude)
    {
    }

    public void OnZoom(bool inZoomIn, float inDist)
    {
    }

    public void OnRotate(bool inRight)
    {
    }

    public void OnDragStart(UnityEngine.Vector2 inPosition, int inFingerID)
    {
    }

    public void OnDragEnd(UnityEngine.Vector2 inPosition, int inFingerID)
    {
    }

    public void OnDrag(UnityEngine.Vector2 inNewPosition, UnityEngine.Vector2 inOldPosition, int inFingerID)
    {
    }

    public void OnGesture(string inGesture)
    {
    }

    /// <summary>
    /// Marks the current stage's distance as ridden and shows the next stage's text, as Update does
    /// when the distance is reached.
    /// </summary>
    public void SkipTutorial()
    {
        if (mCycleHUD != null)
        {
            mCycleHUD.ShowTutorialSkip(false);
        }

        mTutorialDistance = _TutorialStages[mTutorialStage]._Distance;
        mTutorialStage += 1;
        _UiTutorialDB.Show(StringTable.GetStringData(_TutorialStages[mTutorialStage]._DescriptionID, _TutorialStages[mTutorialStage]._Description), _TutorialStages[mTutorialStage]._UiItem, _TutorialStages[mTutorialStage]._FlashItems);
    }

    #endregion Helper Functions	
    /******************************************Relogin Support**********************************************/
    public void CheckMultiLogin(UnityEngine.GameObject callbackObject)
    {
        // Stores the receiver and starts the chain: a token check, then parent login, then child
        // login, each result coming back to InvalidTokenEventHandler.
        mCheckValidTokenMsgObject = callbackObject;
        WsWebService.IsValidApiToken_V2(InvalidTokenEventHandler, null);
    }

    /// <summary>
    /// Uses the user name, password and locale kept by the login screen.
    /// </summary>
    public void LogInAgain()
    {
        WsWebService.LoginParent(UiLogIn.pUserName, UiLogIn.pPassword, string.Empty, UiLogIn.pLocale, InvalidTokenEventHandler, null);
    }

    public void InvalidTokenEventHandler(WsServiceType inType, WsServiceEvent inEvent, float inProgress, object inObject, object inUserData)
    {
        if (inType == WsServiceType.VALIDATE_TOKEN)
        {
            switch (inEvent)
            {
                case WsServiceEvent.COMPLETE:
                    {
                        // The result arrives as a boxed int and is cast to the status enum.
                        ApiTokenStatus status = (ApiTokenStatus)((int)inObject);
                        UtDebug.Log("==============VALIDATE_TOKEN : status = " + status);

                        // An active token ends the chain with true; any other status starts a
                        // fresh login.
                        if ((status == ApiTokenStatus.ACTIVE))
                        {
                            if (mCheckValidTokenMsgObject != null)
                                mCheckValidTokenMsgObject.SendMessage("ReLoginStatus", true, UnityEngine.SendMessageOptions.DontRequireReceiver);
                        }
                        else
                        {
                            LogInAgain();
                        }

                        break;
                    }
                case WsServiceEvent.ERROR:
                    {
                        UtDebug.LogError("WEB SERVICE CALL IsValidApiToken_V2 FAILED!!!");
                        if (mCheckValidTokenMsgObject != null)
                            mCheckValidTokenMsgObject.SendMessage("ReLoginStatus", false, UnityEngine.SendMessageOptions.DontRequireReceiver);
                        break;
                    }
            }
        }
        else if (inType == WsServiceType.LOGIN_PARENT)
        {
            switch (inEvent)
            {
                case WsServiceEvent.COMPLETE:
                    {
                        UiLogIn.pParentInfo = (ParentLoginInfo)inObject;
                        if (UiLogIn.pParentInfo != null)
                        {
                            UiLogIn.pParentAPIKey = UiLogIn.pParentInfo.ApiToken;
                            // A parent whose membership is not active ends the chain with
                            // ReLoginStatus false.
                            if (UiLogIn.pParentInfo.Status == MembershipUserStatus.MEMSTATUS_ACTIVE)
                            {
                                UtDebug.Log("*********   PARETNT LOGIN : successful");
                                // The parent's new token is used to log the current child in
                                // again.
                                WsWebService.LoginChild(UiLogIn.pParentInfo.ApiToken, UiLogIn.pCurrentChildData._Info.UserID, UiLogIn.pLocale, InvalidTokenEventHandler, null);
                            }
                            else if (mCheckValidTokenMsgObject != null)
                            {
                                mCheckValidTokenMsgObject.SendMessage("ReLoginStatus", false, UnityEngine.SendMessageOptions.DontRequireReceiver);
                            }
                        }
                        else
                        {
                            UtDebug.LogError("WEB SERVICE CALL LoginParent FAILED!!!");
                            if (mCheckValidTokenMsgObject != null)
                                mCheckValidTokenMsgObject.SendMessage("ReLoginStatus", false, UnityEngine.SendMessageOptions.DontRequireReceiver);
                        }
                        break;
                    }
                case WsServiceEvent.ERROR:
                    {
                        UtDebug.LogError("WEB SERVICE CALL LoginParent FAILED!!!");
                        if (mCheckValidTokenMsgObject != null)
                            mCheckValidTokenMsgObject.SendMessage("ReLoginStatus", false, UnityEngine.SendMessageOptions.DontRequireReceiver);
                        break;
                    }
            }
        }
        else if (inType == WsServiceType.LOGIN_CHILD)
        {
            switch (inEvent)
            {
                case WsServiceEvent.COMPLETE:
                    {
                        if (inObject != null)
                        {
                            string strToken = (string)inObject;
                            if (strToken != string.Empty)
                            {
                                UtDebug.Log("*********   CHILD LOGIN : successful");
                                // The child token is stored and set for later calls, user info is
                                // requested again with it, and the receiver is told true.
                                ProductConfig.pToken = strToken;
                                WsWebService.SetToken(strToken);
                                WsWebService.GetUserInfoByApiToken(UserInfo.WsGetEventHandler, null);
                                if (mCheckValidTokenMsgObject != null)
                                    mCheckValidTokenMsgObject.SendMessage("ReLoginStatus", true, UnityEngine.SendMessageOptions.DontRequireReceiver);
                            }
                            else
                            {
                                UtDebug.LogError("WEB SERVICE CALL LoginChild reture empty!!!");
                                if (mCheckValidTokenMsgObject != null)
                                    mCheckValidTokenMsgObject.SendMessage("ReLoginStatus", false, UnityEngine.SendMessageOptions.DontRequireReceiver);
                            }
                        }
                        else
                        {
                            UtDebug.LogError("WEB SERVICE CALL LoginChild reture NULL!!!");
                            if (mCheckValidTokenMsgObject != null)
                                mCheckValidTokenMsgObject.SendMessage("ReLoginStatus", false, UnityEngine.SendMessageOptions.DontRequireReceiver);
                        }
                        break;
                    }
                case WsServiceEvent.ERROR:
                    {
                        UtDebug.LogError("WEB SERVICE CALL LoginChild FAILED!!!");
                        if (mCheckValidTokenMsgObject != null)
                            mCheckValidTokenMsgObject.SendMessage("ReLoginStatus", false, UnityEngine.SendMessageOptions.DontRequireReceiver);
                        break;
                    }
            }
        }
    }
    /******************************************Relogin Support**********************************************/

    /// <summary>
    /// Ends the flurry analytic after it has started in the Start() function
    /// </summary>
    void OnApplicationQuit()
    {
        AnalyticAgent.EndSession();
    }

    /// <summary>
    /// True for the four listed older device generations; Start stores the result in
    /// _IsLowEndDevice.
    /// </summary>
    private bool IsLowEndDevice()
    {
        switch (UnityEngine.iPhoneSettings.generation)
        {
            case UnityEngine.iPhoneGeneration.iPhone3GS:
            case UnityEngine.iPhoneGeneration.iPodTouch3Gen:
            case UnityEngine.iPhoneGeneration.iPad1Gen:
            case UnityEngine.iPhoneGeneration.iPodTouch4Gen:
                return true;
            default:
                return false;
        }
    }
}
