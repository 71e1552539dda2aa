/// <summary>
/// One answer of a multiple-choice question: its text parts and images as a display area, and
/// whether it is the correct one.
/// </summary>
public class CmAnswerItem : CmDisplayArea
{
	private bool mbCorrect;
	private CmRK mRK;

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
