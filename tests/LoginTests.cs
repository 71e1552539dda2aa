/*
 * Logs in through the title's dialogs against an XML account file in the data folder, which the
 * tests edit between steps to change an account's state. Start writes the file only when it is
 * absent, so a second Start on the same folder keeps the edits and the stored preferences, as the
 * remember-me test needs. sHost holds the host of the latest Start and Run sends to it, so Start
 * comes before any Run.
 */
using System.IO;
using System.Xml;
using UnityEngine;
using Xunit;

// Parent and child login, remembered login, password recovery and re-login against the web
// services stand-in's account file.
public class LoginTests
{
	static GameHost sHost;

	// Starts the game on that data folder, with one parent of two children when it has no account
	// file yet, and closes the title's promotion.
	static void Start(string dir)
	{
		if (!File.Exists(Path.Combine(dir, "WebServices.xml")))
		{
			// Two children, only the first with a DisplayName.
			File.WriteAllText(Path.Combine(dir, "WebServices.xml"), "<WebServices><Parent Email=\"ann@example.com\" Password=\"secret\"><Child UserID=\"sam1\" Name=\"Sam\" DisplayName=\"Rider7\"/><Child UserID=\"kim2\" Name=\"Kim\"/></Parent></WebServices>");
		}
		sHost = TestGame.Start(dir);
		Run("wait 3", "click BtnClose");
	}

	static string Run(params string[] lines)
	{
		return TestGame.Run(sHost, lines);
	}

	// From the title: Login, the email and password typed, Login again.
	static string LogIn(string email, string password)
	{
		// The wait lets the login answer arrive before the screen is read.
		return Run("click BtnLogin", "click TxtLoginEmail", "type " + email, "click TxtLoginPassword", "type " + password, "click BtnLogin", "wait 0.2");
	}

	[Fact]
	public void TheParentLogsInAndPicksAChildThenLogsOut()
	{
		string dir = TestGame.NewDataDir();
		Start(dir);
		string screen = LogIn("ann@example.com", "secret");
		Assert.Contains("BtnChild0 \"Sam\"", screen);
		Assert.Contains("BtnChild1 \"Kim\"", screen);
		screen = Run("click Sam", "wait 0.2");
		Assert.Contains("BtnLogout", screen);
		Assert.DoesNotContain("BtnLogin", screen);
		// Picking the child sets the user and display name, and gives the child a starting
		// inventory of 3001 under a key prefixed with the user ID.
		Assert.Equal("sam1", UserInfo.pInstance.UserID);
		Assert.Equal("Rider7", UserInfo.pDisplayName);
		Assert.Equal("3001", PlayerPrefs.GetString("sam1INVENTORY_ITEMS"));

		screen = Run("click BtnLogout");
		Assert.Contains("BtnLogin", screen);
		// After logout the prefix is empty again, so preferences go back to the guest's keys.
		Assert.Equal("", UserInfo.pPrefsPrefix);
		TestGame.End(dir);
	}

	[Fact]
	public void WrongPasswordInvalidEmailAndOtherFailuresShowTheirDialogs()
	{
		string dir = TestGame.NewDataDir();
		Start(dir);
		// "ann" has no @, so the email is refused; typing "@example.com" appends to the field and
		// makes the email valid, but the password "secre" is still wrong.
		Assert.Contains("\"Please enter a valid email address.\"", LogIn("ann", "secre"));
		Assert.Contains("\"Login failed: the email or the password is wrong.\"", Run("click BtnOK", "click TxtLoginEmail", "type @example.com", "click BtnLogin", "wait 0.2"));

		// An account in a state with no dialog of its own fails as a wrong password does.
		string file = Path.Combine(dir, "WebServices.xml");
		File.WriteAllText(file, File.ReadAllText(file).Replace("Password=\"secret\"", "Password=\"secret\" Status=\"Unknown\""));
		// Typing "t" completes the right password, yet the login still fails because of the Status
		// attribute.
		Assert.Contains("\"Login failed: the email or the password is wrong.\"", Run("click BtnOK", "click TxtLoginPassword", "type t", "click BtnLogin", "wait 0.2"));
		TestGame.End(dir);
	}

	[Fact]
	public void RememberMeFillsInTheLoginAtTheNextStartAndOffForgetsIt()
	{
		string dir = TestGame.NewDataDir();
		Start(dir);
		LogIn("ann@example.com", "secret");
		Run("click Sam", "wait 0.2");
		// The email is kept encrypted under REM_USER_NAME; decrypting it with the product's key
		// gives it back.
		Assert.Equal("ann@example.com", TripleDES.DecryptUnicode(PlayerPrefs.GetString("REM_USER_NAME"), ProductConfig.pSecret));

		// A second start on the same folder keeps the account file and the remembered login.
		Start(dir);
		string screen = Run("click BtnLogin");
		Assert.Contains("TxtLoginEmail \"ann@example.com\"", screen);
		Assert.Contains("TxtLoginPassword \"secret\"", screen);
		// The click turns Remember me off; the login still succeeds and both remembered keys are
		// deleted.
		Assert.Contains("BtnChild0", Run("click BtnRememberMe", "click BtnLogin", "wait 0.2"));
		Assert.False(PlayerPrefs.HasKey("REM_USER_NAME"));
		Assert.False(PlayerPrefs.HasKey("REM_PASSWORD"));
		TestGame.End(dir);
	}

	[Fact]
	public void ForgotPasswordAnswersForKnownAndUnknownEmails()
	{
		string dir = TestGame.NewDataDir();
		Start(dir);
		Run("click BtnLogin", "click TxtForgotPassword", "click TxtEmail", "type ann@example.com", "click BtnSubmit", "wait 0.2");
		Assert.Contains("\"Your password has been sent to your email.\"", sHost.Run("screen"));
		// After a known email, OK leaves the recovery form for the login dialog with its Guest
		// button.
		string screen = Run("click BtnOK");
		Assert.Contains("BtnGuest", screen);
		Assert.DoesNotContain("BtnSubmit", screen);

		Run("click TxtForgotPassword", "click TxtEmail", "type bob@example.com", "click BtnSubmit", "wait 0.2");
		Assert.Contains("\"No account was found for that email.\"", sHost.Run("screen"));
		// After an unknown email, OK keeps the form open, and Close goes back to the login dialog.
		Assert.Contains("BtnSubmit", Run("click BtnOK"));
		Assert.Contains("BtnGuest", Run("click BtnClose"));
		TestGame.End(dir);
	}

	/// <summary>
	/// Receives the ReLoginStatus message; mStatus stays "none" until it is called, then holds
	/// "True" or "False".
	/// </summary>
	class ReLoginWaiter : MonoBehaviour
	{
		public string mStatus = "none";

		public void ReLoginStatus(bool inStatus)
		{
			mStatus = inStatus.ToString();
		}
	}

	[Fact]
	public void ReLoginLogsInAgainWhenTheTokenIsNoLongerActiveAndFailsOffline()
	{
		string dir = TestGame.NewDataDir();
		Start(dir);
		LogIn("ann@example.com", "secret");
		Run("click Sam", "wait 0.2");
		// Another device logs the child in: the game's token is no longer held.
		string file = Path.Combine(dir, "WebServices.xml");
		XmlDocument doc = new XmlDocument();
		doc.Load(file);
		XmlElement child = (XmlElement)doc.SelectSingleNode("//Child[@UserID='sam1']");
		child.SetAttribute("Token", "other-device");
		doc.Save(file);

		ReLoginWaiter waiter = new GameObject("Waiter").AddComponent<ReLoginWaiter>();
		// Offline the token cannot be checked: the waiter hears false.
		sHost.Run("net off");
		// The network is turned on only after the wait, so this check sees no connection.
		CycleGameManager.pInstance.CheckMultiLogin(waiter.gameObject);
		Run("wait 0.5", "net on");
		Assert.Equal("False", waiter.mStatus);
		CycleGameManager.pInstance.CheckMultiLogin(waiter.gameObject);
		Run("wait 0.5");
		// Online, the re-login succeeds and writes the game's own token back into the account
		// file.
		Assert.Equal("True", waiter.mStatus);
		doc.Load(file);
		string token = ((XmlElement)doc.SelectSingleNode("//Child[@UserID='sam1']")).GetAttribute("Token");
		Assert.NotEqual("other-device", token);
		Assert.Equal(ProductConfig.pToken, token);
		Run("click BtnLogout");
		TestGame.End(dir);
	}
}
