using System.Collections.Generic;
using System.Xml;
using UnityEngine;

// Stand-in for the studio's online high scores: the logged-in child's scores are kept as Score
// elements in the web services' data file (see WsWebService); a guest has no account to post to.
// The menu has no screen here: launching it writes its board to the log, and OnHighScoresDone
// goes back to the caller on a later frame.
public static class HighScores
{
	private static string mGameName = string.Empty;
	private static int mGameID;
	private static bool mIsMultiplayer;
	private static int mDifficulty;
	private static int mGameLevel;

	public static void SetCurrentGameSettings(string inGameName, int inGameID, bool inIsMultiplayer, int inDifficulty, int inGameLevel)
	{
		mGameName = inGameName;
		mGameID = inGameID;
		mIsMultiplayer = inIsMultiplayer;
		mDifficulty = inDifficulty;
		mGameLevel = inGameLevel;
	}

	public static void AddGameData(string inKey, string inValue)
	{
		XmlDocument doc = WsWebService.LoadData();
		XmlElement child = WsWebService.FindCurrentChild(doc);
		if (child == null || WsWebService.pIsOffline)
		{
			return;
		}
		XmlElement score = doc.CreateElement("Score");
		score.SetAttribute("Game", mGameName);
		score.SetAttribute("GameID", mGameID.ToString());
		score.SetAttribute("Multiplayer", mIsMultiplayer.ToString().ToLower());
		score.SetAttribute("Difficulty", mDifficulty.ToString());
		score.SetAttribute("Level", mGameLevel.ToString());
		score.SetAttribute("Key", inKey);
		score.SetAttribute("Value", inValue);
		score.SetAttribute("Date", System.DateTime.Now.ToString("yyyy-MM-dd"));
		child.AppendChild(score);
		WsWebService.SaveData(doc);
	}

	// SUBJECT_BEST_SCORE: every child's best score in the current game settings. FriendsPage: the
	// best score, in any settings, of each child of the logged-in child's parent.
	public static void LaunchHighScoresMenu(eLaunchPage inPage, GameObject inMsgObject)
	{
		if (WsWebService.pIsOffline)
		{
			Debug.Log("High scores: no connection");
		}
		else
		{
			XmlDocument doc = WsWebService.LoadData();
			XmlNode scope = doc;
			string title = "best score, " + mGameName + " level " + mGameLevel + " difficulty " + mDifficulty;
			if (inPage == eLaunchPage.FriendsPage)
			{
				XmlElement child = WsWebService.FindCurrentChild(doc);
				scope = child == null ? null : child.ParentNode;
				title = "friends";
			}
			LogBoard(title, scope, inPage == eLaunchPage.SUBJECT_BEST_SCORE);
		}
		UtWWWAsync.AnswerLater(delegate
		{
			if (inMsgObject != null)
			{
				inMsgObject.SendMessage("OnHighScoresDone");
			}
		});
	}

	// Up to ten rows, best first: rank, display name (else name), score, date.
	private static void LogBoard(string inTitle, XmlNode inScope, bool inCurrentSettings)
	{
		List<XmlElement> best = new List<XmlElement>();
		List<string> names = new List<string>();
		if (inScope != null)
		{
			foreach (XmlElement child in inScope.SelectNodes(".//Child"))
			{
				XmlElement top = null;
				foreach (XmlElement score in child.SelectNodes("Score[@Key='highscore']"))
				{
					if ((!inCurrentSettings || IsCurrentSettings(score)) && (top == null || Value(score) > Value(top)))
					{
						top = score;
					}
				}
				if (top != null)
				{
					int at = 0;
					while (at < best.Count && Value(best[at]) >= Value(top))
					{
						at++;
					}
					best.Insert(at, top);
					names.Insert(at, child.HasAttribute("DisplayName") ? child.GetAttribute("DisplayName") : child.GetAttribute("Name"));
				}
			}
		}
		Debug.Log("High scores (" + inTitle + "):");
		for (int i = 0; i < best.Count && i < 10; i++)
		{
			Debug.Log((i + 1) + ". " + names[i] + " " + Value(best[i]) + " " + best[i].GetAttribute("Date"));
		}
	}

	private static bool IsCurrentSettings(XmlElement inScore)
	{
		return Has(inScore, "GameID", mGameID.ToString()) && Has(inScore, "Difficulty", mDifficulty.ToString())
			&& Has(inScore, "Level", mGameLevel.ToString()) && Has(inScore, "Multiplayer", mIsMultiplayer.ToString());
	}

	private static bool Has(XmlElement inScore, string inAttribute, string inValue)
	{
		return string.Equals(inScore.GetAttribute(inAttribute), inValue, System.StringComparison.OrdinalIgnoreCase);
	}

	private static int Value(XmlElement inScore)
	{
		return int.Parse(inScore.GetAttribute("Value"));
	}
}
