using System.Collections.Generic;

/// <summary>
/// The localized strings of the current language by id.
/// </summary>
public static class StringTable
{
	private static Dictionary<int, string> mStrings = new Dictionary<int, string>();

	// The text for the id, or inDefault when the table has no text for it.
	public static string GetStringData(int inID, string inDefault)
	{
		string text;
		if (mStrings.TryGetValue(inID, out text))
		{
			return text;
		}
		return inDefault;
	}
}
