/*
 * Drives the HUD of a quiz-and-shooting game. It slides groups of controls between their layout
 * positions and offset positions, and handles the back, pause, help and skip buttons. It also
 * shows blasts, shield, timer and questions, and animates a point-multiplier meter.
 * UiCycleSlideItem wraps each movable item. Initialize must run first, because it looks up every
 * item and builds the slide wrappers that the other methods use without null checks. Engine
 * callbacks (OnAnimEnd, EndMoveTo, EndScaleTo) continue sequences these methods start, such as the
 * post-countdown slide-in and the two-stage multiplier pop-up. The multiplier meter needs
 * SetMultiplierBar before any UpdateMultiplierBar call, since it sets the divisors.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pairs an item with two positions: the layout position read at construction, and that position
/// plus the given offset. The constructor moves the item to the offset spot straight away, so it
/// stays away from its layout place until Slide(true). With a null item every method does nothing.
/// </summary>
public class UiCycleSlideItem
{
	UiItem mItem;
	Vector2 mDownPosition;
	/// <summary>
	/// Down position plus the offset, e.g. down (100, 500) with offset (0, -230) gives (100, 270).
	/// </summary>
	Vector2 mUpPosition;

	public UiCycleSlideItem(UiItem item, float x, float y)
	{
		mItem = item;

		if(mItem != null)
		{
			mDownPosition = mItem.GetPosition();
		
			mUpPosition.x = mDownPosition.x + x;
			mUpPosition.y = mDownPosition.y + y;
			mItem.SetPosition(mUpPosition.x, mUpPosition.y);
		}
	}

	/// <summary>
	/// The move starts from the item's current position, so calling this mid-move turns the item
	/// smoothly toward the other end instead of jumping.
	/// </summary>
	public void Slide(bool down, float duration)
	{
		if(mItem != null)
		{
			if (down)
			{
				mItem.MoveTo(mItem.GetPosition(),
							 mDownPosition,
							 duration);
			}
			else
			{
				mItem.MoveTo(mItem.GetPosition(),
							 mUpPosition,
							 duration);
			}
		}
	}

	/// <summary>
	/// The running move is stopped first so that a pending MoveTo cannot pull the item away again
	/// after it is snapped back to the offset position.
	/// </summary>
	public void Reset()
	{
		if (mItem != null)
		{
			mItem.StopMoveTo();
			mItem.SetPosition(mUpPosition.x, mUpPosition.y);
		}
	}
}

public class UiCycleHUD : UiGameHUD
{
	/// <summary>
	/// Offset in HUD units applied along one axis per slide item; its sign picks the direction,
	/// e.g. -230 in y for top items and +230 in x for the shoot button.
	/// </summary>
	const int slideAmount = 230;

	public float _GoalDisplayTime = 2;
	public float _MaxTimeDur = 60;
	/// <summary>
	/// Seconds remaining at which UpdateTimer starts the looping warning sound.
	/// </summary>
	public float _WarningVOTime = 10;
	public float _WarningTime = 5;
	public AudioClip _WarningSound;

	public Vector2 _StarBurstOffset = new Vector2(10, 10);

	/// <summary>
	/// Latch so the warning starts once per timer run; ShowGameTime(true) clears it.
	/// </summary>
	bool mIsWarningSoundPlayed = false;

	public bool IsQuestionaire = false;
	
	UiItem mPauseBtn;
	UiItem mBlastsBkg;
	UiItem mBlastsText;

	UiItem mBlastsBtn;
	UiItem mBlastsDisabled;
	UiItem mShootBtn;
	UiItem mHelpScreen;
	UiItem mGoal;
	UiItem mRapidFireInfo;

	UiItem mQuestionImage;
	UiItem mAnswerHighlight;
	UiItem mNumQuestsAnswered;
	UiItem mBtnSkip;
	
	/// <summary>
	/// Counts down in Update and hides the goal panel when it reaches zero.
	/// </summary>
	float mGoalDisplayTimer;
	/// <summary>
	/// Above zero means the answer highlight is blinking; each expiry reloads it from
	/// mAnswerBlinkDuration.
	/// </summary>
	float mAnswerBlinkTimer;
	float mAnswerBlinkDuration;
	
	/// <summary>
	/// Items moved together by Slide. SlideContent addresses the last two entries (pause button,
	/// score group) by index, so the order of adds in Initialize matters.
	/// </summary>
	List<UiCycleSlideItem> mSlideItems = new List<UiCycleSlideItem>();
	
	public UiPauseDB _UiPauseDB;
	
	[System.NonSerialized]
	public bool _Paused = false;

	public AudioClip _ShieldLowSound;
	/// <summary>
	/// Channel of the low-shield sound while it plays; null means not playing, which stops Update
	/// from starting a new copy every frame.
	/// </summary>
	SnIChannel mShieldLowChannel;

	public bool _InGameState;
	/// <summary>
	/// Set by ShowGameTime; UpdateTimer checks for the warning only while this is true.
	/// </summary>
	bool mIsGameTimerShown;

	public GameObject _StarBurstParticle;

	#region PointMultiplier members

	UiItem mBtnMultiplierMeter;
	UiAnim2D mAniMultiplierBrain;
	UiItem mAniMultiplierMeterBar;
	UiAnim2D mAniPointsMultiplier;
	UiCycleSlideItem mMultiplierMeterSlideItem;
		
	/// <summary>
	/// Full-height scale of the meter bar, captured before any update shrinks it; fills are
	/// fractions of its y.
	/// </summary>
	Vector3 mMultiplierBarScale;
	/// <summary>
	/// Sections times answers per section, e.g. 4 sections of 3 answers gives 12.
	/// </summary>
	int mAnswersToFillBar;
	int mNumOfAnsForSection;
	int mCurrPointMultiplier;
	
	public float _BrainFlashSpeed = 0.3f;
	public float _MultiplierScaleTime = 2.0f;
	public float _MultiplierScaleIncrement = 1.0f;
	public float _MultiplierShrinkScale = 0.5f;
	public Vector2 _MultiplierShrinkPosOffset = new Vector2(-10, 0);
	public Vector2 _MultiplierMoveToOffset = new Vector2(-45, -30);

	bool mMaxMultiplierAnimPlayed = false;

	/// <summary>
	/// Original scale and position of the multiplier pop-up being animated, restored by
	/// ResetPointMultiplierAnim. mCurAniScoreItem stays non-null while the pop-up runs and blocks a
	/// second one.
	/// </summary>
	Vector2 mOrigAniScoreScale;
	Vector2 mOrigAniScorePosition;
	UiItem mCurAniScoreItem;

	/// <summary>
	/// UpdateBarColor reads indices 0 to 2, so this needs at least three entries.
	/// </summary>
	public Color[] _MultiplierColorRange;
	public int _MaxNumMultiplierSections = 4;

	#endregion

	UiAnim2D mLoading;

	UiCycleSlideItem mQuestionSlideItem;
	UiCycleSlideItem mTimerSlideItem;
	UiCycleSlideItem mLivesGroupSlideItem;
	UiCycleSlideItem mHealthGroupSlideItem;
	UiCycleSlideItem mNumQuestAnsweredSlideItem;

	/// <summary>
	/// Every slide wrapper built here moves its item to its offset position at once, so the HUD
	/// starts slid out until Slide or SlideContent brings pieces down. The multiplier meter is used
	/// without a null check, so the layout must contain it.
	/// </summary>
	public override void Initialize()
	{
		base.Initialize();		
		useGUILayout = false;

		AvAvatar.pToolbar = gameObject;

		mLoading = (UiAnim2D)FindItem("AniLoading");

		mPauseBtn = FindItem("BtnScPause");
		mBlastsBkg = FindItem("AniScBlastsBkg");
		mBlastsText = FindItem("TxtNumBlasts");

		mBlastsBtn = FindItem("BtnBlasts");
		mBlastsDisabled = FindItem("BtnBlastsDisabled");
		if(mBlastsDisabled!=null)
		{
			mBlastsDisabled.mForceUpdate = true;
		}
		mShootBtn = FindItem("BtnShoot");
		mHelpScreen = FindItem("AniScHelpScreen");
		mGoal = FindItem("AniScGoalAreaBkg");
		mRapidFireInfo = FindItem("AniScRapidFireInfo");

		mQuestionImage = mQuestionGroup.FindChildItem("ImageQuestion");
		mAnswerHighlight = mQuestionGroup.FindChildItem("AnswerHighlight");

		mNumQuestsAnswered = FindItem("BtnNumQuestsAnswered");
		mBtnSkip = FindItem("BtnSkip");

		mBtnMultiplierMeter = FindItem("AniScScoreMultiplierBkg");
		mAniMultiplierBrain = (UiAnim2D)mBtnMultiplierMeter.FindChildItem("AniMultiplierBrain");
		mAniMultiplierMeterBar = mBtnMultiplierMeter.FindChildItem("AniMultiplierMeterBar");
		mAniPointsMultiplier = (UiAnim2D)FindItem("AniPointsMultiplier");
		mMultiplierBarScale = mAniMultiplierMeterBar.GetScale();
		
		// Added in this order: blasts background, blasts button, disabled overlay, shoot, lives,
		// health, pause, score. The final two are what SlideContent reaches by index.
		mSlideItems.Add(new UiCycleSlideItem(mBlastsBkg, 0,  -slideAmount));
		mSlideItems.Add(new UiCycleSlideItem(mBlastsBtn, -slideAmount, 0));
		mSlideItems.Add(new UiCycleSlideItem(mBlastsDisabled, -slideAmount, 0));
		mSlideItems.Add(new UiCycleSlideItem(mShootBtn, slideAmount, 0 ));
		mLivesGroupSlideItem = new UiCycleSlideItem(mLivesGroup, 0,  -slideAmount);
		mSlideItems.Add(mLivesGroupSlideItem);
		mHealthGroupSlideItem = new UiCycleSlideItem(mHealthGroup, 0,  -slideAmount);
		mSlideItems.Add(mHealthGroupSlideItem);
		mSlideItems.Add(new UiCycleSlideItem(mPauseBtn, 0, -slideAmount ));
		mSlideItems.Add(new UiCycleSlideItem(mScoreGroup, 0, -slideAmount));

		// These four are kept out of mSlideItems, so Slide leaves them alone and only SlideContent
		// moves them.
		mQuestionSlideItem = new UiCycleSlideItem(mQuestionGroup, 0, slideAmount);
		mTimerSlideItem = new UiCycleSlideItem(mTimerGroup,0, -slideAmount);
		
		mNumQuestAnsweredSlideItem = new UiCycleSlideItem(mNumQuestsAnswered,0,-slideAmount);
		mMultiplierMeterSlideItem = new UiCycleSlideItem(mBtnMultiplierMeter, slideAmount, 0);
	}
	
	/// <summary>
	/// Returns true when the press is consumed. The help screen is checked first. While playing,
	/// the press only pauses when in game state, visible, interactive and with the pause button on
	/// screen. While paused, it always returns true even if the button cannot be clicked, so the
	/// press never falls through to anything else.
	/// </summary>
	public bool OnBackButtonPressed() 
	{
		if(mHelpScreen.IsVisible())
		{
			// same as close help btn
			ProcessClicked(mHelpScreen);
			return true;
		}
		else if(_Paused == false)
		{
			if(_InGameState && _Visible && !_NotInteractive && IsPauseBtnVisible() && mPauseBtn.IsInteractive())
			{
				// same as pause btn
				ProcessClicked(mPauseBtn);				
				return true;
			}
		}
		else // if game is paused and user press back button then again game should be resumed.
		{
			if(!_NotInteractive && mPauseBtn.IsVisible() && mPauseBtn.IsInteractive())
			{
				ProcessClicked(mPauseBtn);
			}
			return true; // so that first Android don't see any other physical option button [i.e. another UI]
		}
		return false;
	}
	
	void UpdateTimer()
	{
		// Checks only while the timer runs, is shown and the game is in CONTENT_NORMAL. The
		// looping sound on the "SFX_Time" pool is stopped by StopPool in ShowGameTime(false) or
		// Restart.
		if(mTimerOn && mIsGameTimerShown && CycleGameManager.pInstance.CurrentState == CycleGameState.CONTENT_NORMAL)
		{
			if(mTimer < _WarningTime && !mIsWarningSoundPlayed)
			{
				if(_WarningSound != null)
				{
					SnIChannel channel = SnChannel.Play(_WarningSound, "SFX_Time", false);
					
					if(channel != null)
					{
						channel.pLoop = true;
					}
					mIsWarningSoundPlayed = true; // play sound only once per question
				}		
			}
		}
	}
 
	public override void Update()
	{
		// Various Updates
		base.Update();
		
		if(mGoalDisplayTimer > 0)
		{
			mGoalDisplayTimer -= Time.deltaTime;
			if(mGoalDisplayTimer <= 0)
			{
				mGoal.SetVisibility(false);
			}
		}		
		
		UpdateTimer();
				
		// Check for Low Shield
		float shieldFraction = ((float)(mHealthCount) / ((float)(mMaxHealthCount)));
		
		if(shieldFraction <= 0.2 && shieldFraction > 0f)
		{
			// apply sound
			CycleGameManager gameManager = CycleGameManager.pInstance;
			
			// The sound stops while paused or while input is blocked. Because the channel is
			// nulled, it restarts on a later frame once play resumes.
			if(gameManager._Paused || gameManager._CycleController._AllowInput == false)
			{
				if(mShieldLowChannel != null)
				{
					mShieldLowChannel.Stop();
					mShieldLowChannel = null;
				}
			}
			else
			{
				if(_ShieldLowSound != null && mShieldLowChannel == null)
				{
					mShieldLowChannel = SnChannel.Play(_ShieldLowSound, "HUD_Pool", false);
				}
			}

			// apply flash
			float mod = Time.realtimeSinceStartup % 0.2f;
			mHealthGroup.FindChildItemAt(0).SetVisibility(mod < 0.1f);
			mHealthItem.SetVisibility(mod < 0.1f);
		}
		else
		{
			if(mShieldLowChannel != null)
			{
				mShieldLowChannel.Stop();
				mShieldLowChannel = null;
			}
			// Restores visibility so that a flash ending mid-blink cannot leave the health items
			// hidden.
			mHealthGroup.FindChildItemAt(0).SetVisibility(true);
			mHealthItem.SetVisibility(true);
		}
		
		if(mAnswerBlinkTimer > 0)
		{
			mAnswerBlinkTimer -= Time.deltaTime;
			if(mAnswerBlinkTimer <= 0)
			{
				// With a duration of 0.2 the highlight flips every 0.2 s until
				// UpdateCorrectAnswerDisplay(false) or Restart sets the timer to zero.
				mAnswerBlinkTimer = mAnswerBlinkDuration;
				mAnswerHighlight.SetVisibility(!mAnswerHighlight.IsVisible());
			}
		}
	}
	
	bool mBitmapsResolved = false;
	
	/// <summary>
	/// Replaces the help screen bitmap, the last frame of the countdown's first animation and the
	/// game-over bitmap with localized textures. Outside the editor it also swaps the shoot and
	/// blasts button backgrounds and the disabled overlay, then re-runs Initialize on both buttons
	/// with their current skin, position and priority.
	/// </summary>
	public void ProcessLocaleTextures()
	{
		mHelpScreen.mItemInfo._Bitmap = (Texture2D) LoTextureSwapper.GetLocalizedTexture(mHelpScreen.mItemInfo._Bitmap);
		
		Texture t = mCountDown.mItemInfo._AnimInfo[0]._Bitmaps[mCountDown.mItemInfo._AnimInfo[0]._Bitmaps.Length - 1];
		mCountDown.mItemInfo._AnimInfo[0]._Bitmaps[mCountDown.mItemInfo._AnimInfo[0]._Bitmaps.Length - 1] = (Texture2D) LoTextureSwapper.GetLocalizedTexture(t);
						
		mGameOver.mItemInfo._Bitmap = (Texture2D) LoTextureSwapper.GetLocalizedTexture(mGameOver.mItemInfo._Bitmap);
		
		if(Application.isEditor == false)
		{
			mShootBtn.mItemInfo._Skin.button.normal.background = 	(Texture2D)LoTextureSwapper.GetLocalizedTexture(mShootBtn.mItemInfo._Skin.button.normal.background );
			mShootBtn.mItemInfo._Skin.button.hover.background = 	(Texture2D)LoTextureSwapper.GetLocalizedTexture(mShootBtn.mItemInfo._Skin.button.hover.background );
			mShootBtn.mItemInfo._Skin.button.active.background = 	(Texture2D)LoTextureSwapper.GetLocalizedTexture(mShootBtn.mItemInfo._Skin.button.active.background );
			mBlastsBtn.mItemInfo._Skin.button.normal.background = 	(Texture2D)LoTextureSwapper.GetLocalizedTexture(mBlastsBtn.mItemInfo._Skin.button.normal.background );
			mBlastsBtn.mItemInfo._Skin.button.hover.background = 	(Texture2D)LoTextureSwapper.GetLocalizedTexture(mBlastsBtn.mItemInfo._Skin.button.hover.background );
			mBlastsBtn.mItemInfo._Skin.button.active.background = 	(Texture2D)LoTextureSwapper.GetLocalizedTexture(mBlastsBtn.mItemInfo._Skin.button.active.background );
			mBlastsDisabled.mItemInfo._Bitmap = (Texture2D)LoTextureSwapper.GetLocalizedTexture(mBlastsDisabled.mItemInfo._Bitmap);

			UiButton btn = (UiButton)mShootBtn;
			btn.Initialize( mShootBtn.mItemInfo._Skin, mShootBtn.GetPosition().x, mShootBtn.GetPosition().y, mShootBtn.GetPriority() );
			btn = (UiButton)mBlastsBtn;
			btn.Initialize( mBlastsBtn.mItemInfo._Skin, mBlastsBtn.GetPosition().x, mBlastsBtn.GetPosition().y, mBlastsBtn.GetPriority() );
		}
	}
	
		
	/// <summary>
	/// The base handler runs first. Closing help starts the countdown, or returns to the pause
	/// dialog when help was opened while paused.
	/// </summary>
	public override void ProcessClicked(UiItem item)
	{
		base.ProcessClicked(item);
		
		if(item == mHelpScreen)
		{
			item.SetVisibility(false);
			
			if(!_Paused)
			{
				StartCountDown();
			}
			else
			{
				_UiPauseDB.SetVisibility(true);
			}
		}
		else if (item == mPauseBtn)
		{
			// Toggles pause, then sends "PauseGame" with the new state, shows or hides the pause
			// dialog, and makes the skip button clickable only while playing.
			_Paused = (_Paused == false);
			UiCursorManager.SetAutoHide(!_Paused);
			if(!_Paused) 
            {
				UiCursorManager.SetHoverAutoHide(true);
				UiCursorManager.pCursorManager.mHideCursorTimer = 0;
            }
			else
			{
				mGoal.SetVisibility(false);
			}
			_EventObject.SendMessage("PauseGame", _Paused);
			_UiPauseDB.SetVisibility(_Paused);
			SetSkipBtnInteractive(!_Paused);
		}
		else if (item == mBackBtn)
		{
			Restart();
		}
		else if(item == mBtnSkip)
		{
			CycleGameManager.pInstance.SkipTutorial();
		}
	}
	
	/// <summary>
	/// Zeroes the timer and stops its sound, then snaps every slide item, the four content ones
	/// included, back to its offset position and stops any answer blink.
	/// </summary>
	public void Restart()
	{
		if(mTimerOn)
		{
			SetTimer(0);
			SnChannel.StopPool("SFX_Time");
		}
		
		foreach(UiCycleSlideItem item in mSlideItems)
		{
			item.Reset();
		}
		
		mQuestionSlideItem.Reset();
		mTimerSlideItem.Reset();
		mNumQuestAnsweredSlideItem.Reset();
		mMultiplierMeterSlideItem.Reset();
		
		if(mBackBtn != null) 
		{
			mBackBtn.SetVisibility(false);
		}
		
		if(mHelpBtn != null) 
		{
			mHelpBtn.SetVisibility(false);
		}
		
		mAnswerBlinkTimer = 0;
		if(mAnswerHighlight != null)
		{
			mAnswerHighlight.SetVisibility(false);  
		}
	}

	public void ShowHelp()
	{
		mHelpScreen.SetVisibility(true);
	}
	
	public void Fire(bool fire)
	{
		if (mShootBtn == null)
			return;
		
		if (fire)
		{
			mShootBtn.SetState(UiItemState.ACTIVE, false);
		}
		else
		{
			mShootBtn.SetState(UiItemState.NORMAL, false);
		}
	}
	
	public void SetBlasts(int blasts)
	{
		if(mBlastsBtn != null && mBlastsBkg != null)
		{
			// Icons AniScBlasts01 to 03 are all hidden, then the first `blasts` are shown; e.g. 2
			// shows 01 and 02, and a negative count shows none. The disabled overlay appears only
			// at exactly 0.
			for(int a = 1; a<=3; a++)
			{
				UiItem child = mBlastsBkg.FindChildItem("AniScBlasts0"+a);
				if(child != null)
				{
					child.SetVisibility(false);
				}
			}
			
			if(blasts >= 0)
			{
				for(int a = 0; a< blasts; a++)
				{
					UiItem child = mBlastsBkg.FindChildItem("AniScBlasts0"+(a+1));
					if(child != null)
					{
						child.SetVisibility(true);
					}
				}
			}
			mBlastsDisabled.SetVisibility(blasts == 0);
		}
	}
	
	public void Blast(bool blast)
	{
		if (mBlastsBtn == null)
			return;
		
		if (blast)
		{
			mBlastsBtn.SetState(UiItemState.ACTIVE, false);
		}
		else
		{
			mBlastsBtn.SetState(UiItemState.NORMAL, false);
		}
	}
	
	/// <summary>
	/// When the countdown ends, the pause button is shown but disabled. Slide(true) moves it down,
	/// and EndMoveTo enables it when its move ends, so it cannot be pressed mid-slide. The goal
	/// panel shows for _GoalDisplayTime outside tutorial mode.
	/// </summary>
	public override void OnAnimEnd(UiAnim2D item, int aidx)
	{
		base.OnAnimEnd(item, aidx);
		
		if(item == mCountDown)
		{
			if(mPauseBtn != null)
			{
				mPauseBtn.SetVisibility(true);
				mPauseBtn.SetDisabled(true);
			}

			Slide(true);
			if(CycleGameManager.pInstance._TutorialMode == false)
			{
				mGoal.SetVisibility(true);
				mGoalDisplayTimer = _GoalDisplayTime;
			}
		}
	}
		
	//////////////////////////////////////////////////////////////////////
	///                       Slide things                             ///
	//////////////////////////////////////////////////////////////////////
	public void Slide(bool down)
	{
		foreach(UiCycleSlideItem item in mSlideItems)
		{
			item.Slide(down, _SlideDuration);
		}
	}

	/// <summary>
	/// Makes the content groups visible before moving them. Sliding down also reloads the timer to
	/// _MaxTimeDur through ShowGameTime; sliding up stops the timer sound.
	/// </summary>
	public void SlideContent(bool down)
	{
		mQuestionGroup.SetVisibility(true);
		mQuestionSlideItem.Slide(down, _SlideDuration);

		mNumQuestsAnswered.SetVisibility(true);
		mNumQuestAnsweredSlideItem.Slide(down, _SlideDuration);

        mBtnMultiplierMeter.SetVisibility(true);
        mMultiplierMeterSlideItem.Slide(down, _SlideDuration);

        mScoreGroup.SetVisibility(true);
		mPauseBtn.SetVisibility(true);

		// Relies on the pause button and score group being the last two entries added in
		// Initialize.
		mSlideItems[mSlideItems.Count - 2].Slide(down,_SlideDuration);
		mSlideItems[mSlideItems.Count - 1].Slide(down,_SlideDuration);
		
		SlideLivesItem(down);
		
		ShowGameTime(down,_MaxTimeDur);
		
		mTimerSlideItem.Slide(down, _SlideDuration);
	}

	public void SlideLivesItem(bool down)
	{
		mLivesGroupSlideItem.Slide(down, _SlideDuration);
		mHealthGroupSlideItem.Slide(down, _SlideDuration);
	}

	public override void EndMoveTo(UiItem item)
	{
		if(item == mPauseBtn)
		{
			mPauseBtn.SetDisabled(false);
		}
	}
	
	/// <summary>
	/// Only the first question starts the timer; later ones leave it running.
	/// </summary>
	public override void SetQuestion(string question)
	{
		base.SetQuestion(question);
		
		if(!mTimerOn)
		{
			StartTimer();
		}	
	}
	
	public void SetQuestion(Texture question)
	{
		if(mQuestionImage != null)
		{
			mQuestionImage.SetTexture(question);
		}
		
		if(!mTimerOn)
		{
			StartTimer();
		}
	}
	
	public void RemoveQuestionText()
	{
		if(mQuestionText != null)
		{
			mQuestionText.SetText(string.Empty);
		}
	}

	public void RemoveQuestionTexture()
	{
		if(mQuestionImage != null)
		{
			mQuestionImage.SetTexture(null);
		}
	}
	
	/// <summary>
	/// Showing reloads the timer to timeDur and rearms the one-shot warning sound.
	/// </summary>
	public void ShowGameTime(bool isVisible, float timeDur)
	{
		mIsGameTimerShown = isVisible;
		if(isVisible)
		{
			SetTimer(timeDur);
			mIsWarningSoundPlayed = false;
		}
		else
		{
			SnChannel.StopPool("SFX_Time");
		}
	}
	
	public override void PauseTimer(bool t)
	{
		base.PauseTimer(t);
	}
	
	public void ShowRapidFireInfo(bool isVisible)
	{
		if(isVisible)
		{		
			mRapidFireInfo.SetVisibility(true);
		}
		else
		{
			mRapidFireInfo.SetVisibility(false);
		}
	}
	
	public int GetHealth() 
	{
		return mHealthCount;
	}
	
	public void ShowTutorialSkip(bool isShown)
	{
		mBtnSkip.SetVisibility(isShown);
	}
	
	public void SetSkipBtnInteractive(bool isInteractive)
	{
		mBtnSkip.SetInteractive(isInteractive);
	}
	
	/// <summary>
	/// true starts the blink with a 0.2 s period and pauses the timer; the highlight shows at once
	/// and first flips after 0.2 s. false stops the blink, hides the highlight and resumes the
	/// timer.
	/// </summary>
	public void UpdateCorrectAnswerDisplay(bool isDisplayCorrectAnswer)
	{
		if(isDisplayCorrectAnswer)
		{
			mAnswerBlinkDuration = mAnswerBlinkTimer = 0.2f;
		}
		else
		{
			mAnswerBlinkTimer = 0;
		}
		mAnswerHighlight.SetVisibility(isDisplayCorrectAnswer);
		PauseTimer(isDisplayCorrectAnswer);
	}

	public void SetQuestsAnsweredData(string numQuestionsAnswered)
	{
		if(mNumQuestsAnswered != null)
		{
			mNumQuestsAnswered.SetVisibility(true);
		}
		
		UiText text = (UiText)mNumQuestsAnswered.FindChildItem("TxtQuestion");
		if(text != null)
		{
			text.SetText(numQuestionsAnswered);
		}
	
	}
	
	public void SetQuestAnsweredUi(bool isVisible)
	{
		if(mNumQuestsAnswered != null)
		{
			mNumQuestsAnswered.SetVisibility(isVisible);
		}
	}
	
	/// <summary>
	/// Loops the loading animation; StartCountDown hides it again.
	/// </summary>
	public void StartLoading()
	{
		mLoading.Play(0, -1, 1.0f);
		mLoading.SetVisibility(true);
	}
	
	public override void StartCountDown()
	{
		base.StartCountDown();
		
		// Hide loading anim...
		mLoading.SetVisibility(false);
	}
	
	// Do project specific things
	public void SetMultiplierBar(int numOfAnsForSection)
	{
		// Resets the multiplier to 1 and sets the fill target, e.g. 3 answers per section and 4
		// sections gives 12. UpdateMultiplierBar(0) then empties the bar.
		mNumOfAnsForSection = numOfAnsForSection;
		mCurrPointMultiplier = 1;
		mAnswersToFillBar = (_MaxNumMultiplierSections * mNumOfAnsForSection);
		
		UpdateMultiplierBar(0);
		mAniMultiplierBrain.Play("Still", -1, 1.0f);
		mMaxMultiplierAnimPlayed = false; 
		
		mAniPointsMultiplier.SetVisibility(false);
		mAniPointsMultiplier.Stop();
		ResetPointMultiplierAnim();
        
    }

    public void UpdateMultiplierBar(int answerNumber)
	{
		// The multiplier rises by at most one per call. With 3 per section: answer 4 gives 4/3 =
		// 1.33 > 1, so 2; answer 7 gives 3; answer 10 gives 4. Answer 3 gives 1.0, not above 1, so
		// no change. At 4, answers up to 12 never exceed it. The first answer beyond 12 takes it
		// to 5 once, after which neither clause holds.
		if((answerNumber <= mAnswersToFillBar && ((float)answerNumber/mNumOfAnsForSection) > mCurrPointMultiplier) ||
		   (answerNumber > mAnswersToFillBar && mCurrPointMultiplier == 4))
		{
			mCurrPointMultiplier++;
			ResetPointMultiplierAnim();
			PlayPointMultiplierAnim(mCurrPointMultiplier);
		}

		if(answerNumber <= mAnswersToFillBar)
		{
			// e.g. answer 6 of 12 halves the bar's height. Each answer is 165/12 = 13.75 units,
			// and the star burst is placed that many units per answer above the bar's screen
			// position, scaled by HUD resolution over screen size.
			float newScaleY = answerNumber / (float)mAnswersToFillBar;
			float barHeight = 165f;
			float answerHeight = barHeight / mAnswersToFillBar;
			mAniMultiplierMeterBar.SetScale(mMultiplierBarScale.x, mMultiplierBarScale.y * newScaleY);
		
			if(answerNumber != 0)
			{
				GameObject starBurstParticle = (GameObject)GameObject.Instantiate(_StarBurstParticle);
				Vector2 particlePos = mAniMultiplierMeterBar.GetScreenPosition();
				particlePos.x = particlePos.x * (_ScreenHorRes / Screen.width);
		        particlePos.y = particlePos.y * (_ScreenVerRes / Screen.height);

				UiEmitter emitter = starBurstParticle.GetComponent<UiEmitter>();
				if(emitter != null)
					emitter._Emitter._Position = particlePos + _StarBurstOffset + new Vector2(0, -answerHeight * answerNumber);
			}

			UpdateBarColor(answerNumber);
		}
		
		UpdateBrainFlashing(answerNumber);
     }
	
	public void UpdateBarColor(int AnswerNumber)
	{
		// Ratio of answers to one section: up to 0.5 uses colour 0, between 0.5 and 1 colour 1,
		// from 1 on colour 2. With 4 per section: 2 gives 0, 3 gives 1, 4 or more gives 2.
		float pointMultiplier = AnswerNumber/(float)mNumOfAnsForSection;
		
		if(pointMultiplier <= 0.5f)
		{
			mAniMultiplierMeterBar.ColorBlendTo(_MultiplierColorRange[0], _MultiplierColorRange[0], 10);
		}
		else if(pointMultiplier > 0.5f && pointMultiplier < 1f)
		{
			mAniMultiplierMeterBar.ColorBlendTo(_MultiplierColorRange[1], _MultiplierColorRange[1], 10);
		}
		else if(pointMultiplier >= 1)
		{
			mAniMultiplierMeterBar.ColorBlendTo(_MultiplierColorRange[2], _MultiplierColorRange[2], 10);
		}
	}
	
	public void UpdateBrainFlashing(int answerNumber)
	{
		// At multiplier 1 the brain keeps the "Still" animation set by SetMultiplierBar.
		if(mCurrPointMultiplier == 1)
			return;
		
		if(mAniMultiplierBrain != null)
		{
			if(answerNumber <= mAnswersToFillBar)
			{
				// Flash speed grows with the multiplier, e.g. 0.3 * 3 = 0.9.
				mAniMultiplierBrain.Play("Flash", -1, _BrainFlashSpeed*mCurrPointMultiplier);
			}
			else
			{
				mAniMultiplierBrain.Play("Highlight", -1, 1.0f);
			
				// Past the full bar, the points-multiplier animation plays only once per
				// SetMultiplierBar.
				if(mMaxMultiplierAnimPlayed == false)
				{
					mMaxMultiplierAnimPlayed = true;
					if(mAniPointsMultiplier != null)
					{
						mAniPointsMultiplier.SetVisibility(true);
						mAniPointsMultiplier.Play("Play", -1, 1.0f);
					}
				}
			}
		}
	}

	public int GetPointMultiplier()
	{
		return mCurrPointMultiplier;
	}
	
	void PlayPointMultiplierAnim(int pointMultiplier)
	{
		// Plays the pop-up for item "AniScoreMultiplier" plus the level. It scales from zero to
		// its original scale times 1 + _MultiplierScaleIncrement (an increment of 1 doubles it)
		// while moving by _MultiplierMoveToOffset. EndScaleTo starts the second stage.
		UiItem aniScoreMultiplierItem = FindItem("AniScoreMultiplier"+pointMultiplier);
		if(aniScoreMultiplierItem != null && mCurAniScoreItem == null)
		{
			mCurAniScoreItem = aniScoreMultiplierItem;
			
			mOrigAniScoreScale = aniScoreMultiplierItem.GetScale();
			mOrigAniScorePosition = aniScoreMultiplierItem.GetPosition();
			
			aniScoreMultiplierItem.SetVisibility(true);
			
			// ScaleUp
			aniScoreMultiplierItem.ScaleTo(Vector3.zero, mOrigAniScoreScale + (mOrigAniScoreScale*_MultiplierScaleIncrement),_MultiplierScaleTime);
			aniScoreMultiplierItem.MoveTo(mOrigAniScorePosition+_MultiplierMoveToOffset, _MultiplierScaleTime);
		}
	}
	
	public override void EndScaleTo(UiItem item)
	{
		// Second stage: shrink to _MultiplierShrinkScale of the original and move to the original
		// position plus _MultiplierShrinkPosOffset. Only mGameOver is passed on to the base
		// handler.
		if(item == mCurAniScoreItem)
		{
			mCurAniScoreItem.ScaleTo(mCurAniScoreItem.GetScale(), mOrigAniScoreScale*_MultiplierShrinkScale,_MultiplierScaleTime);
			mCurAniScoreItem.MoveTo(mCurAniScoreItem.GetPosition(), mOrigAniScorePosition+_MultiplierShrinkPosOffset,_MultiplierScaleTime);
		}
		else if(item == mGameOver)
		{
			base.EndScaleTo(mGameOver);
		}
	}
	
	void ResetPointMultiplierAnim()
	{
		// Hides the pop-up, restores its scale and position, and clears it so the next
		// PlayPointMultiplierAnim can start.
		if(mCurAniScoreItem != null)
		{
			mCurAniScoreItem.SetVisibility(false);
			mCurAniScoreItem.SetScale(mOrigAniScoreScale.x,mOrigAniScoreScale.y);
			
			mCurAniScoreItem.SetPosition(mOrigAniScorePosition.x, mOrigAniScorePosition.y);
		}
		mCurAniScoreItem = null;
	}

	public bool IsPauseBtnVisible()
	{
		// Judged by position, e.g. a button laid out at y 20 sits at y -210 when slid up and
		// counts as not visible.
		Vector2 pausebtnPos = mPauseBtn.GetPosition();
		if(pausebtnPos.x >= 0f && pausebtnPos.y >= 0f)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
}
