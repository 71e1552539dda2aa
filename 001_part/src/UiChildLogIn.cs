/// <summary>
/// The screen on which a logged-in parent picks the child who plays.
/// </summary>
public class UiChildLogIn : UiInterface
{
	/// <summary>
	/// One child of the parent's account.
	/// </summary>
	[System.Serializable]
	public class ChildData
	{
		public UserInfo		_Info;
	}

	public void OnParentLogin( ParentLoginInfo inParentInfo)
	{
		throw new System.NotImplementedException();
	}
}
