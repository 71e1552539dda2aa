/// <summary>
/// One resource of a bundle item (its icon texture, its rollover dialog), named "bundle/asset".
/// </summary>
public class CoBundleResData
{
	private string mResName = string.Empty;

	public string pResName
	{
		get { return mResName; }
	}

	public void Init(string inResName)
	{
		mResName = inResName;
	}
}
