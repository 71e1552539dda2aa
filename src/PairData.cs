using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// A set of key/value pairs kept for the player under a numeric id, in PlayerPrefs
/// ("&lt;user ID&gt;PAIR_&lt;id&gt;", one "key=value" a line).
/// </summary>
public class PairData
{
	private static Dictionary<int, PairData> mPairs = new Dictionary<int, PairData>();

	private Dictionary<string, string> mValues = new Dictionary<string, string>();

	// Reads the current player's pairs of that id; inCallback gets them on a later frame.
	public static void Load(int inPairID, PairDataEventHandler inCallback, object inUserData)
	{
		PairData data = new PairData();
		foreach (string line in PlayerPrefs.GetString(Key(inPairID)).Split('\n'))
		{
			int eq = line.IndexOf('=');
			if (eq > 0)
			{
				data.mValues[line.Substring(0, eq)] = line.Substring(eq + 1);
			}
		}
		mPairs[inPairID] = data;
		UtWWWAsync.AnswerLater(delegate { inCallback(data, inUserData); });
	}

	// Keeps the pairs last loaded under that id.
	public static void Save(int inPairID)
	{
		StringBuilder text = new StringBuilder();
		foreach (KeyValuePair<string, string> pair in mPairs[inPairID].mValues)
		{
			text.Append(pair.Key).Append('=').Append(pair.Value).Append('\n');
		}
		PlayerPrefs.SetString(Key(inPairID), text.ToString());
	}

	// Forgets the pairs loaded so far, after the player changed.
	public static void ReInit()
	{
		mPairs.Clear();
	}

	private static string Key(int inPairID)
	{
		return UserInfo.pPrefsPrefix + "PAIR_" + inPairID;
	}

	public void SetValue(string inKey, string inValue)
	{
		mValues[inKey] = inValue;
	}

	public int GetIntValue(string inKey, int inDefault)
	{
		string text;
		int value;
		if (mValues.TryGetValue(inKey, out text) && int.TryParse(text, out value))
		{
			return value;
		}
		return inDefault;
	}
}
