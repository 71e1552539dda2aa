using System;

/// <summary>
/// The messages of the login screens.
/// </summary>
[Serializable]
public class LoginStrings
{
	public LocaleString _InvalidEmail;
	public LocaleString _NoNetworkTitleMsg;
	public LocaleString _NoNetworkMsg;
	public LocaleString _ParentLoginFailed;
	public LocaleString _PasswodRecoverSuccess;
	public LocaleString _PasswodRecoverFailed;
}
