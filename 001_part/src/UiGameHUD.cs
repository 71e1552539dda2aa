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

	public override void ProcessClicked( UiItem item)
	{
		throw new System.NotImplementedException();
	}

	// score

	public int GetScore()
	{
		return mScore;
	}

	public void AddScore( int inPoints)
	{
		throw new System.NotImplementedException();
	}

	// timer

	public int GetTimer()
	{
		return ( int)mTimer;
	}

	public void SetTimer( float inSeconds)
	{
		throw new System.NotImplementedException();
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
		throw new System.NotImplementedException();
	}

	/// <summary>
	/// Shows and plays the count-down once and tells the game manager (OnStartCountDown); its end
	/// (OnAnimEnd) starts the game.
	/// </summary>
	public virtual void StartCountDown()
	{
		mCountDown.SetVisibility( true);
		mCountDown.Play( 0, 1, 1f);
		_EventObject.SendMessage( "OnStartCountDown");
	}

	public void ShowGameOver()
	{
		throw new System.NotImplementedException();
	}

	// called (by message) when an item's tween or animation ends

	public virtual void EndMoveTo( UiItem item)
	{
		throw new System.NotImplementedException();
	}

	public virtual void EndScaleTo( UiItem item)
	{
		throw new System.NotImplementedException();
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
