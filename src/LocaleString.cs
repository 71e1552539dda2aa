using System;

/// <summary>
/// A text that can be localized: its string-table id and the text to fall back on.
/// </summary>
[Serializable]
public class LocaleString
{
	public int _ID;
	public string _Text;

	public LocaleString(string inText)
	{
		_Text = inText;
	}

	public string GetLocalizedString()
	{
		return StringTable.GetStringData(_ID, _Text);
	}
}
