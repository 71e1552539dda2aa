// The scene's login part: the login screen.
public static class LoginScene
{
	public static void Build(CycleGameManager gm)
	{
		UiLogIn login = MainScene.Ui<UiLogIn>("PfUiLogIn", "LogIn");
		login._MainMenu = gm._UiTitle;
		gm._UiTitle._UiLogin = login;
	}
}
