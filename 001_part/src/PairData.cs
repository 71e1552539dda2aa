using System.Collections.Generic;

/// <summary>
/// A set of key/value pairs kept for the player under a numeric id.
/// </summary>
public class PairData
{
	private Dictionary<string, string> mValues = new Dictionary<string, string>();

	public static void Load(int inPairID, PairDataEventHandler inCallback, object inUserData)
	{
		throw new System.NotImplementedException();
	}

	public static void Save(int inPairID)
	{
		throw new System.NotImplementedException();
	}

	public static void ReInit()
	{
		throw new System.NotImplementedException();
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
