/*
 * Result panel whose Show makes it visible and plays _Sound on the SFX pool when one is set. It
 * then writes the title, blast count, correct answers and bonus points as plain numbers.
 */
using UnityEngine;

public class UiEndMonsterDB : UiInterface
{
	UiItem mTxtTitle;
	UiItem mTxtBlasts;
	UiItem mTxtCorrectAnsLabel;
	UiItem mTxtBonusPointsLabel;
	public float _VisibleTime;
	public AudioClip _Sound;

	public override void Initialize()
	{
		base.Initialize();

		mTxtTitle = FindItem("TxtTitle");
		mTxtBlasts = FindItem("TxtBlasts");
		mTxtCorrectAnsLabel = FindItem("TxtCorrectAns");
		mTxtBonusPointsLabel = FindItem("TxtBonusPoints");
	}

	public void Show(string title, int blasts, int correctAnswers, int bonusPoints)
	{
		SetVisibility(true);
		// play explode sound.
		if(_Sound != null)
			SnChannel.Play(_Sound, "SFX_Pool", true);

		mTxtTitle.SetText(title);
		mTxtBlasts.SetText(blasts.ToString());
		mTxtCorrectAnsLabel.SetText(correctAnswers.ToString());
		mTxtBonusPointsLabel.SetText(bonusPoints.ToString());
	}
}
