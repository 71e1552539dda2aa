/// <summary>
/// Multiple-choice content for one round, as the content manager hands it out.
/// </summary>
public class CmMCContent
{
	private CmMCQuestion[] mQuestionList;

	public CmMCQuestion[] pQuestionList
	{
		get { return mQuestionList; }
		set { mQuestionList = value; }
	}
}
