// The scene's login part: the login screen and its messages (the child login and password
// recovery screens are prefabs).
public static class LoginScene
{
	public static void Build(CycleGameManager gm)
	{
		UiLogIn login = MainScene.Ui<UiLogIn>("PfUiLogIn", "LogIn");
		login._MainMenu = gm._UiTitle;
		gm._UiTitle._UiLogin = login;
		LoginStrings s = new LoginStrings();
		s._InvalidEmail = new LocaleString("Please enter a valid email address.");
		s._NoNetworkTitleMsg = new LocaleString("Connection Error!");
		s._NoNetworkTitleMsg._ID = 10049;
		s._NoNetworkMsg = new LocaleString("No internet connection detected.");
		s._NoNetworkMsg._ID = 10050;
		s._ParentLoginFailed = new LocaleString("Login failed: the email or the password is wrong.");
		s._PasswodRecoverSuccess = new LocaleString("Your password has been sent to your email.");
		s._PasswodRecoverFailed = new LocaleString("No account was found for that email.");
		login._Strings = s;
	}
}
