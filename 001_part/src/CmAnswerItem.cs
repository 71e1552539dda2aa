using System.Collections.Generic;

/// <summary>
/// One answer of a multiple-choice question: its text parts, its images by display size, and
/// whether it is the correct one.
/// </summary>
public class CmAnswerItem
{
	private List<string> mText;
	private Dictionary<string, string> mImage;
	private bool mbCorrect;
	private CmRK mRK;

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

	public bool pbCorrect
	{
		get { return mbCorrect; }
		set { mbCorrect = value; }
	}

	public CmRK pRK
	{
		get { return mRK; }
		set { mRK = value; }
	}
}
