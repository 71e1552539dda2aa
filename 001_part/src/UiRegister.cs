/// <summary>
/// The registration screen; the master DB is the interface that opened it.
/// </summary>
public class UiRegister : UiInterface
{
	[System.NonSerialized]
	protected UiInterface	mMasterDB;

	public void SetMasterDB( UiInterface inMaster)
	{
		mMasterDB = inMaster;
	}
}
