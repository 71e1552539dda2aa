using System.Collections.Generic;
using System.Xml;

/// <summary>
/// The localized strings of the current language by id.
/// </summary>
public static class StringTable
{
	private static Dictionary<int, string> mStrings = new Dictionary<int, string>();

	// Takes the strings of a locale table: <StringTable><String ID="10049">text</String>...
	public static void Load(string inXml)
	{
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(inXml);
		mStrings.Clear();
		foreach (XmlElement s in doc.DocumentElement.GetElementsByTagName("String"))
		{
			mStrings[int.Parse(s.GetAttribute("ID"))] = s.InnerText;
		}
	}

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
