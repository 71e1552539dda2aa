using System.Collections.Generic;

/// <summary>
/// One multiple-choice question: what is shown and the answers to pick from.
/// </summary>
public class CmMCQuestion
{
	private CmDisplayArea mDisplayArea;
	private List<CmAnswerItem> mAnswerList;

	public CmDisplayArea pDisplayArea
	{
		get { return mDisplayArea; }
		set { mDisplayArea = value; }
	}

	public List<CmAnswerItem> pAnswerList
	{
		get { return mAnswerList; }
		set { mAnswerList = value; }
	}
}
