using UnityEngine;

/// <summary>
/// The in-game HUD: score, timer, health, lives, question, count-down and game-over items.
/// _EventObject (the game manager's object) gets the HUD's messages, such as PauseGame.
/// </summary>
public class UiGameHUD : UiInterface
{
	public GameObject	_EventObject;
	public float		_SlideDuration;

	[System.NonSerialized]
	protected int		mScore				= 0;
	[System.NonSerialized]
	protected float		mTimer				= 0;
	[System.NonSerialized]
	protected bool		mTimerOn			= false;
	[System.NonSerialized]
	protected bool		mTimerPaused		= false;
	[System.NonSerialized]
	protected int		mHealthCount		= 0;
	[System.NonSerialized]
	protected int		mMaxHealthCount		= 0;

	[System.NonSerialized]
	protected UiItem	mBackBtn;
	[System.NonSerialized]
	protected UiItem	mHelpBtn;
	[System.NonSerialized]
	protected UiAnim2D	mCountDown;
	[System.NonSerialized]
	protected UiItem	mGameOver;
	[System.NonSerialized]
	protected UiItem	mScoreGroup;
	[System.NonSerialized]
	protected UiItem	mTimerGroup;
	[System.NonSerialized]
	protected UiItem	mLivesGroup;
	[System.NonSerialized]
	protected UiItem	mHealthGroup;
	[System.NonSerialized]
	protected UiItem	mHealthItem;
	[System.NonSerialized]
	protected UiItem	mQuestionGroup;
	[System.NonSerialized]
	protected UiItem	mQuestionText;

	/// <summary>
	/// Creates the HUD's items and finds its groups.
	/// </summary>
	public override void Initialize()
	{
		base.Initialize();
		mBackBtn = FindItem( "BtnScBack");
		mHelpBtn = FindItem( "BtnScHelp");
		mCountDown = ( UiAnim2D)FindItem( "AniScCountDown");
		mGameOver = FindItem( "AniScGameOver");
		mScoreGroup = FindItem( "AniScScoreBkg");
		mTimerGroup = FindItem( "AniScTimerBkg");
		mLivesGroup = FindItem( "AniScLivesBkg");
		mHealthGroup = FindItem( "AniScHealthBkg");
		mHealthItem = mHealthGroup.FindChildItem( "AniScHealthBar");
		mQuestionGroup = FindItem( "AniScQuestionBkg");
		mQuestionText = mQuestionGroup.FindChildItem( "TxtQuestion");
		mMaxHealthCount = _EventObject.GetComponent<GmGameManager>()._InitHealthNum;
	}

	/// <summary>
	/// The back button leaves the game (OnExit).
	/// </summary>
	public override void ProcessClicked( UiItem item)
	{
		base.ProcessClicked( item);
		if ( item == mBackBtn)
		{
			_EventObject.SendMessage( "OnExit");
		}
	}

	/// <summary>
	/// Counts the timer down while it runs and is not paused; reaching zero tells the game manager
	/// (OnTimeUp) once. A timer set to zero stays still.
	/// </summary>
	public override void Update()
	{
		base.Update();
		if ( mTimerOn && !mTimerPaused && mTimer > 0)
		{
			SetTimer( Mathf.Max( 0, mTimer - Time.deltaTime));
			if ( mTimer == 0)
			{
				_EventObject.SendMessage( "OnTimeUp");
			}
		}
	}

	// score

	public int GetScore()
	{
		return mScore;
	}

	public void AddScore( int inPoints)
	{
		mScore += inPoints;
		mScoreGroup.FindChildItem( "TxtScore").SetText( mScore.ToString());
	}

	// timer

	public int GetTimer()
	{
		return ( int)mTimer;
	}

	public void SetTimer( float inSeconds)
	{
		mTimer = inSeconds;
		mTimerGroup.FindChildItem( "TxtTimer").SetText( GetTimer().ToString());
	}

	public void StartTimer()
	{
		mTimerOn = true;
		mTimerPaused = false;
	}

	public virtual void PauseTimer( bool t)
	{
		mTimerPaused = t;
	}

	// health, lives

	/// <summary>
	/// Adds inChange to the health (kept within 0 and the full health), shows it as the bar's
	/// width and tells the game manager (OnHealthUpdate).
	/// </summary>
	public void UpdateHealth( int inChange)
	{
		mHealthCount = Mathf.Clamp( mHealthCount + inChange, 0, mMaxHealthCount);
		mHealthItem.SetScale( mMaxHealthCount > 0 ? ( float)mHealthCount / mMaxHealthCount : 0, 1);
		_EventObject.SendMessage( "OnHealthUpdate", mHealthCount);
	}

	public void SetLives( int inLives)
	{
		mLivesGroup.FindChildItem( "TxtLives").SetText( inLives.ToString());
	}

	// question, count-down, game over

	public virtual void SetQuestion( string inQuestion)
	{
		mQuestionText.SetText( inQuestion);
	}

	/// <summary>
	/// A new game: the score starts at zero. Shows and plays the count-down once and tells the game
	/// manager (OnStartCountDown); its end (OnAnimEnd) starts the game.
	/// </summary>
	public virtual void StartCountDown()
	{
		mScore = 0;
		AddScore( 0);
		mCountDown.SetVisibility( true);
		mCountDown.Play( 0, 1, 1f);
		_EventObject.SendMessage( "OnStartCountDown");
	}

	/// <summary>
	/// The game-over sign grows in; when it has grown (EndScaleTo) the game manager ends the game.
	/// </summary>
	public void ShowGameOver()
	{
		mGameOver.SetVisibility( true);
		mGameOver.ScaleTo( Vector2.zero, Vector2.one, _SlideDuration);
	}

	// called (by message) when an item's tween or animation ends

	// The base moves nothing of its own.
	public virtual void EndMoveTo( UiItem item)
	{
	}

	public virtual void EndScaleTo( UiItem item)
	{
		if ( item == mGameOver)
		{
			mGameOver.SetVisibility( false);
			_EventObject.SendMessage( "OnGameOver");
		}
	}

	public virtual void OnAnimEnd( UiAnim2D item, int inAnimIdx)
	{
		if ( item == mCountDown)
		{
			mCountDown.SetVisibility( false);
			_EventObject.SendMessage( "OnStartGame");
		}
	}
}
