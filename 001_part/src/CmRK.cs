/// <summary>
/// The result key of one question, shared by its answers: handed back to the content manager to
/// report it right or wrong. pRow is the question's row in the lesson's content table.
/// </summary>
public class CmRK
{
	private int mRow;

	public int pRow
	{
		get { return mRow; }
		set { mRow = value; }
	}
}
