// Stand-in for the studio's web services: the answer to a parent login.
public class ParentLoginInfo
{
	public MembershipUserStatus Status;
	public string ApiToken;
	public UserInfo[] childList;
}
