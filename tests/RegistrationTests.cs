/*
 * Each test writes the account file Accounts into a fresh data folder before the game starts. It
 * then drives the title's register, login and name picker screens with clicks and typed text. The
 * results are checked on the screen, on UserInfo and PlayerPrefs, and in the WebServices.xml the
 * game writes back, read through Child.
 */
using System.IO;
using System.Xml;
using UnityEngine;
using Xunit;

// Registration: a new account with its bonus, a child added on the child login, the player name
// picked before play, and what they refuse.
public class RegistrationTests
{
	/// <summary>
	/// The DisplayNames parts are the words the name picker joins; the Parent account serves the
	/// login tests and the duplicate email check.
	/// </summary>
	const string Accounts = "<WebServices><DisplayNames Part=\"1\">Turbo,Hyper</DisplayNames><DisplayNames Part=\"2\">Comet,Rider</DisplayNames><DisplayNames Part=\"3\">7,12</DisplayNames>"
		+ "<Parent Email=\"ann@example.com\" Password=\"secret\"><Child UserID=\"kim2\" Name=\"Kim\"/></Parent></WebServices>";

	// Starts the game on the account file above and closes the title's promotion.
	static GameHost Start(string dir)
	{
		// Written before TestGame.Start so that the game reads this file when it starts.
		File.WriteAllText(Path.Combine(dir, "WebServices.xml"), Accounts);
		GameHost host = TestGame.Start(dir);
		TestGame.Run(host, "wait 3", "click BtnClose");
		return host;
	}

	/// <summary>
	/// Fills the form with the given email, password pw, child Dana and birth month March, then
	/// submits; returns the screen after the reply.
	/// </summary>
	static string Register(GameHost host, string email)
	{
		return TestGame.Run(host, "click BtnRegister", "click TxtRegEmail", "type " + email, "click TxtRegPassword", "type pw",
			"click TxtChildName", "type Dana", "click March", "click BtnSubmit", "wait 0.3");
	}

	// Ann logs in and plays as Kim (tutorial done): the name picker shows.
	static string PlayAsKim(GameHost host)
	{
		// The tutorial key is prefixed with the UserID kim2, so marking it done sends Play
		// straight to the name picker.
		PlayerPrefs.SetString("kim2TUTORIALS", "BlasterCycle");
		return TestGame.Run(host, "click BtnLogin", "click TxtLoginEmail", "type ann@example.com", "click TxtLoginPassword", "type secret",
			"click BtnLogin", "wait 0.2", "click Kim", "wait 0.2", "click BtnPlay", "wait 0.2");
	}

	static XmlElement Child(string dir, string name)
	{
		XmlDocument doc = new XmlDocument();
		doc.Load(Path.Combine(dir, "WebServices.xml"));
		// Returns null when no child has that name; the refusal test relies on this to show that
		// Dana was never saved.
		return (XmlElement)doc.SelectSingleNode("//Child[@Name='" + name + "']");
	}

	[Fact]
	public void RegisteringLogsTheNewChildInWithTheBonus()
	{
		string dir = TestGame.NewDataDir();
		GameHost host = Start(dir);
		string screen = Register(host, "dan@example.com");
		Assert.Contains("TxtMessage \"Thanks for registering! Your bonus:\n\nCredits: 100\nDouble Shot\n\"", screen);
		Assert.Contains("BtnLogout", TestGame.Run(host, "click BtnOK"));
		string id = UserInfo.pInstance.UserID;
		Assert.Equal(id, Child(dir, "Dana").GetAttribute("UserID"));
		// The month picked as March is stored as the number 3.
		Assert.Equal("3", Child(dir, "Dana").GetAttribute("BirthMonth"));
		Assert.Equal(100, PlayerPrefs.GetInt(id + "Coins"));
		Assert.True(CycleGameManager.pInstance._CycleController.IsWeaponModeUnlocked(1));
		// A second call returns null, so the bonus is given to this account only once.
		Assert.Null(CycleGameManager.pInstance.GiveRegistrationBonus());
		TestGame.End(dir);
	}

	[Fact]
	public void AChildAddedOnTheChildLoginLogsIn()
	{
		string dir = TestGame.NewDataDir();
		GameHost host = Start(dir);
		string screen = TestGame.Run(host, "click BtnLogin", "click TxtLoginEmail", "type ann@example.com", "click TxtLoginPassword", "type secret",
			"click BtnLogin", "wait 0.2", "click BtnAddChild", "click TxtChildName", "type Eli", "click July", "click BtnSubmit", "wait 0.2");
		Assert.Contains("BtnChild1 \"Eli\"", screen);
		// July is stored as 7.
		Assert.Equal("7", Child(dir, "Eli").GetAttribute("BirthMonth"));
		Assert.Contains("BtnLogout", TestGame.Run(host, "click Eli", "wait 0.2"));
		Assert.Equal("Eli", UserInfo.pInstance.Name);
		TestGame.End(dir);
	}

	[Fact]
	public void APlayerWithoutANamePicksOneBeforePlay()
	{
		string dir = TestGame.NewDataDir();
		GameHost host = Start(dir);
		// The picker starts on the first word of each part: Turbo, Comet and 7 give TurboComet7.
		Assert.Contains("TxtDisplayName \"TurboComet7\"", PlayAsKim(host));
		// Scrolling the first list down once selects Hyper, and clicking Rider changes the second
		// part, giving HyperRider7.
		Assert.Contains("TxtDisplayName \"HyperRider7\"", TestGame.Run(host, "click BtnScrollDown1", "click Rider"));
		Assert.Contains("Pick a lesson", TestGame.Run(host, "click BtnOK", "wait 0.2"));
		Assert.Equal("HyperRider7", UserInfo.pDisplayName);
		Assert.Equal("HyperRider7", Child(dir, "Kim").GetAttribute("DisplayName"));
		TestGame.End(dir);
	}

	[Fact]
	public void RegistrationAndThePlayerNameRefuseWhatTheyMust()
	{
		string dir = TestGame.NewDataDir();
		GameHost host = Start(dir);
		Assert.Contains("\"Please enter a valid email address.\"", Register(host, "ann"));
		// The two screens are joined, so the message may appear on either; the second comes from
		// registering the email Ann already uses.
		Assert.Contains("\"An account with this email already exists.\"", TestGame.Run(host, "click BtnOK", "click BtnBack") + Register(host, "ann@example.com"));
		// With the network off, submitting the still filled form reports no connection instead of
		// registering.
		Assert.Contains("\"No internet connection detected.\"", TestGame.Run(host, "click BtnOK", "net off", "click BtnSubmit"));
		Assert.Null(Child(dir, "Dana"));

		// Offline when the picked name is saved: not saved, the dialog says so, then play goes on.
		TestGame.Run(host, "click BtnOK", "net on", "click BtnBack");
		PlayAsKim(host);
		Assert.Contains("PlayerName has not been saved.", TestGame.Run(host, "net off", "click BtnOK", "wait 0.2"));
		Assert.Contains("Pick a lesson", TestGame.Run(host, "click BtnOK"));
		// A failed save leaves the display name empty both in memory and in the account file.
		Assert.Equal("", UserInfo.pDisplayName);
		Assert.False(Child(dir, "Kim").HasAttribute("DisplayName"));
		TestGame.End(dir);
	}
}
