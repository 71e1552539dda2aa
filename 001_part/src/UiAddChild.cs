/// <summary>
/// The add-a-child screen; the master DB is the interface that opened it.
/// </summary>
public class UiAddChild : UiInterface
{
	[System.NonSerialized]
	protected UiInterface	mMasterDB;

	public void SetMasterDB( UiInterface inMaster)
	{
		mMasterDB = inMaster;
	}
}
