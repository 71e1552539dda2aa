using System.Collections.Generic;

/// <summary>
/// The question part of a content item: its text parts and its images by display size.
/// </summary>
public class CmDisplayArea
{
	private List<string> mText;
	private Dictionary<string, string> mImage;

	public List<string> pText
	{
		get { return mText; }
		set { mText = value; }
	}

	public Dictionary<string, string> pImage
	{
		get { return mImage; }
		set { mImage = value; }
	}
}
