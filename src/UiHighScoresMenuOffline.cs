/*
 * Rebuilds the offline high-score list each time SetScores runs. Old rows are cleared first, then
 * rows are duplicated from the TxtPlayerRank template.
 */
using System;
using UnityEngine;

public class UiHighScoresMenuOffline : UiMenu
{
	UiHighScoresOffline mUiHighScore;
	
	public override void Start()
	{
		base.Start();
		mUiHighScore = gameObject.GetComponent<UiHighScoresOffline>();
	}

	public void SetScores() 
	{
		ClearItems();

		HighScoreList highScores = HighScoreList.GetHighScores();
		int highScoreCount = highScores.HighScoreData.Length;
		int j = 0;

		// Ten rows are attempted whatever the number of stored scores. A row is blank when no
		// score exists for it or the score is not positive.
		for(j = 0; j < 10; j++)
		{		
			UiItem item = mParentInterface.DuplicateItem("TxtPlayerRank");
			if(item != null)
			{
				UiItem hudPlayerName = item.FindChildItem("TxtPlayerName");
				UiItem hudPlayerScore = item.FindChildItem("TxtPlayerScore");
				UiItem hudPlayerDate = item.FindChildItem("TxtPlayerDate");

				if((j < highScoreCount) && (highScores.HighScoreData[j].HighScore > 0))
				{
					int k = j + 1;
					// Ranks 1 to 9 get a leading space so they line up with "10".
					String rank = ((k == 10) ? "" + k : " " + k);
					item.SetText(rank);
					hudPlayerName.SetText(CycleGameManager.pInstance._GuestPlayerName.GetLocalizedString());
					hudPlayerScore.SetText(highScores.HighScoreData[j].HighScore.ToString());	
					hudPlayerDate.SetText(highScores.HighScoreData[j].Date);
				}
				else
				{
					item.SetText("");
					hudPlayerName.SetText("");
					hudPlayerScore.SetText("");
					hudPlayerDate.SetText("");
				}

				item.SetVisibility(true);
				AddItem(item);
			}
		}
	}
}
