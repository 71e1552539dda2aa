using System;
using System.IO;
using System.Xml;
using UnityEngine;

// Stand-in for the studio's web services. Accounts live in Application.persistentDataPath/
// WebServices.xml, which a tester may write by hand (Email, Password and UserID are enough; the
// child login screen lists the children by Name); until it exists the data is that of the shipped
// Data/WebServices.xml (the lists of display-name parts):
//   <WebServices>
//     <DisplayNames Part="1">Turbo,Hyper</DisplayNames>
//     <Parent Email="ann@example.com" Password="secret" Status="Locked" Token="...">
//       <Child UserID="sam1" Name="Sam" DisplayName="Rider7" Currency="0" Token="...">
//         <Score Game="Cycle" GameID="1" Multiplayer="false" Difficulty="1" Level="1" Key="highscore" Value="120" Date="2014-05-01" />
//         <Achievement ID="3" Value="0" Data="" Date="2014-05-01" />
//       </Child>
//     </Parent>
//   </WebServices>
// Status is omitted for an active account. Registering adds a Parent, AddChild a Child (with its
// BirthMonth), SetDisplayName sets DisplayName. Logins write a new Token (the older one is no longer
// valid), SetGameCurrency adds to Currency, HighScores adds Score and UserAchievementTask adds
// Achievement. Values are compared without regard to case. Every call answers through its handler
// on a later frame, from this data; when the device is offline it answers ERROR.
public static class WsWebService
{
	private static string mToken;

	public static void SetToken(string inToken)
	{
		mToken = inToken;
	}

	public static void LoginParent(string inUserName, string inPassword, string inMacAddress, string inLocale, WsServiceEventHandler inCallback, object inUserData)
	{
		if (!IsReachable(WsServiceType.LOGIN_PARENT, inCallback, inUserData))
		{
			return;
		}
		XmlDocument doc = LoadData();
		XmlElement parent = Find(doc, "Parent", "Email", inUserName);
		ParentLoginInfo info = new ParentLoginInfo();
		info.childList = new UserInfo[0];
		// An unknown email fails as a wrong password does.
		info.Status = MembershipUserStatus.WrongPassword;
		if (parent != null && parent.GetAttribute("Password") == inPassword)
		{
			info.Status = MembershipUserStatus.Success;
			if (parent.HasAttribute("Status"))
			{
				info.Status = (MembershipUserStatus)Enum.Parse(typeof(MembershipUserStatus), parent.GetAttribute("Status"), true);
			}
		}
		if (info.Status == MembershipUserStatus.Success)
		{
			info.ApiToken = NewToken(doc, parent);
			XmlNodeList children = parent.GetElementsByTagName("Child");
			info.childList = new UserInfo[children.Count];
			for (int i = 0; i < children.Count; i++)
			{
				info.childList[i] = NewUserInfo((XmlElement)children[i]);
			}
		}
		Answer(WsServiceType.LOGIN_PARENT, info, inCallback, inUserData);
	}

	// Ends the session of the parent whose token (or whose child's token) is set; answers whether
	// there was one.
	public static void LogOffParent(WsServiceEventHandler inCallback, object inUserData)
	{
		if (!IsReachable(WsServiceType.LOGOFF_PARENT, inCallback, inUserData))
		{
			return;
		}
		XmlDocument doc = LoadData();
		XmlElement parent = Find(doc, "Parent", "Token", mToken);
		XmlElement child = Find(doc, "Child", "Token", mToken);
		if (parent == null && child != null)
		{
			parent = (XmlElement)child.ParentNode;
		}
		if (parent != null)
		{
			parent.RemoveAttribute("Token");
			SaveData(doc);
		}
		Answer(WsServiceType.LOGOFF_PARENT, parent != null, inCallback, inUserData);
	}

	// Answers the child's new token, or an empty one when the parent token or the child is unknown.
	public static void LoginChild(string inParentToken, string inChildUserID, string inLocale, WsServiceEventHandler inCallback, object inUserData)
	{
		if (!IsReachable(WsServiceType.LOGIN_CHILD, inCallback, inUserData))
		{
			return;
		}
		XmlDocument doc = LoadData();
		XmlElement parent = Find(doc, "Parent", "Token", inParentToken);
		XmlElement child = parent == null ? null : Find(parent, "Child", "UserID", inChildUserID);
		Answer(WsServiceType.LOGIN_CHILD, child == null ? string.Empty : NewToken(doc, child), inCallback, inUserData);
	}

	// Answers the ApiTokenStatus of the token set, as an int.
	public static void IsValidApiToken_V2(WsServiceEventHandler inCallback, object inUserData)
	{
		if (!IsReachable(WsServiceType.VALIDATE_TOKEN, inCallback, inUserData))
		{
			return;
		}
		XmlDocument doc = LoadData();
		bool held = Find(doc, "Parent", "Token", mToken) != null || Find(doc, "Child", "Token", mToken) != null;
		Answer(WsServiceType.VALIDATE_TOKEN, (int)(held ? ApiTokenStatus.ACTIVE : ApiTokenStatus.INVALID), inCallback, inUserData);
	}

	// Answers the UserInfo of the child whose token is set, or null.
	public static void GetUserInfoByApiToken(WsServiceEventHandler inCallback, object inUserData)
	{
		if (!IsReachable(WsServiceType.GET_USER_INFO, inCallback, inUserData))
		{
			return;
		}
		XmlElement child = FindCurrentChild(LoadData());
		Answer(WsServiceType.GET_USER_INFO, child == null ? null : NewUserInfo(child), inCallback, inUserData);
	}

	// Answers Success when the email belongs to an account (whose password is then sent to it),
	// otherwise Unknown, as an int.
	public static void RecoverPassword(string inEmail, WsServiceEventHandler inCallback, object inUserData)
	{
		if (!IsReachable(WsServiceType.RECOVER_PASSWORD, inCallback, inUserData))
		{
			return;
		}
		MembershipUserStatus status = MembershipUserStatus.Unknown;
		if (Find(LoadData(), "Parent", "Email", inEmail) != null)
		{
			status = MembershipUserStatus.Success;
			Debug.Log("WsWebService: password sent to " + inEmail);
		}
		Answer(WsServiceType.RECOVER_PASSWORD, (int)status, inCallback, inUserData);
	}

	// Adds the amount to the currency of the child whose token is set and answers the new total;
	// ERROR when no child is logged in.
	public static void SetGameCurrency(int inAmount, WsServiceEventHandler inCallback, object inUserData)
	{
		if (!IsReachable(WsServiceType.SET_GAME_CURRENCY, inCallback, inUserData))
		{
			return;
		}
		XmlDocument doc = LoadData();
		XmlElement child = FindCurrentChild(doc);
		if (child == null)
		{
			Post(WsServiceType.SET_GAME_CURRENCY, WsServiceEvent.ERROR, null, inCallback, inUserData);
			return;
		}
		int total = (child.HasAttribute("Currency") ? int.Parse(child.GetAttribute("Currency")) : 0) + inAmount;
		child.SetAttribute("Currency", total.ToString());
		SaveData(doc);
		Answer(WsServiceType.SET_GAME_CURRENCY, total, inCallback, inUserData);
	}

	// Creates a parent account, logged in (its token in the answer), and answers its
	// ParentLoginInfo with no children; Status DuplicateEmail when the email has an account.
	public static void RegisterParent(string inEmail, string inPassword, string inLocale, WsServiceEventHandler inCallback, object inUserData)
	{
		if (!IsReachable(WsServiceType.REGISTER_PARENT, inCallback, inUserData))
		{
			return;
		}
		XmlDocument doc = LoadData();
		ParentLoginInfo info = new ParentLoginInfo();
		info.childList = new UserInfo[0];
		info.Status = MembershipUserStatus.DuplicateEmail;
		if (Find(doc, "Parent", "Email", inEmail) == null)
		{
			XmlElement parent = doc.CreateElement("Parent");
			parent.SetAttribute("Email", inEmail);
			parent.SetAttribute("Password", inPassword);
			doc.DocumentElement.AppendChild(parent);
			info.Status = MembershipUserStatus.Success;
			info.ApiToken = NewToken(doc, parent);
		}
		Answer(WsServiceType.REGISTER_PARENT, info, inCallback, inUserData);
	}

	// Adds a child to the parent whose token is given and answers its UserInfo, or null when the
	// token is unknown.
	public static void AddChild(string inParentToken, string inName, int inBirthMonth, string inLocale, WsServiceEventHandler inCallback, object inUserData)
	{
		if (!IsReachable(WsServiceType.ADD_CHILD, inCallback, inUserData))
		{
			return;
		}
		XmlDocument doc = LoadData();
		XmlElement parent = Find(doc, "Parent", "Token", inParentToken);
		XmlElement child = null;
		if (parent != null)
		{
			child = doc.CreateElement("Child");
			child.SetAttribute("UserID", Guid.NewGuid().ToString("N").Substring(0, 12));
			child.SetAttribute("Name", inName);
			child.SetAttribute("BirthMonth", inBirthMonth.ToString());
			parent.AppendChild(child);
			SaveData(doc);
		}
		Answer(WsServiceType.ADD_CHILD, child == null ? null : NewUserInfo(child), inCallback, inUserData);
	}

	// Answers the name parts of list inPart (1 to 3) a display name is made of, as DisplayName[].
	public static void GetDisplayNames(int inPart, WsServiceEventHandler inCallback, object inUserData)
	{
		if (!IsReachable(WsServiceType.GET_DISPLAY_NAMES, inCallback, inUserData))
		{
			return;
		}
		XmlElement list = Find(LoadData(), "DisplayNames", "Part", inPart.ToString());
		string[] parts = list == null ? new string[0] : list.InnerText.Split(',');
		DisplayName[] names = new DisplayName[parts.Length];
		for (int i = 0; i < parts.Length; i++)
		{
			names[i] = new DisplayName();
			names[i].Name = parts[i].Trim();
		}
		Answer(WsServiceType.GET_DISPLAY_NAMES, names, inCallback, inUserData);
	}

	// Gives the child whose token is set that display name and answers true; ERROR when no child
	// is logged in.
	public static void SetDisplayName(string inName, WsServiceEventHandler inCallback, object inUserData)
	{
		if (!IsReachable(WsServiceType.SET_DISPLAY_NAME, inCallback, inUserData))
		{
			return;
		}
		XmlDocument doc = LoadData();
		XmlElement child = FindCurrentChild(doc);
		if (child == null)
		{
			Post(WsServiceType.SET_DISPLAY_NAME, WsServiceEvent.ERROR, null, inCallback, inUserData);
			return;
		}
		child.SetAttribute("DisplayName", inName);
		SaveData(doc);
		Answer(WsServiceType.SET_DISPLAY_NAME, true, inCallback, inUserData);
	}

	internal static bool pIsOffline
	{
		get { return Application.internetReachability == NetworkReachability.NotReachable; }
	}

	internal static XmlDocument LoadData()
	{
		XmlDocument doc = new XmlDocument();
		string seed = Path.Combine(Application.dataPath, "WebServices.xml");
		if (File.Exists(DataPath()))
		{
			doc.Load(DataPath());
		}
		else if (File.Exists(seed))
		{
			doc.Load(seed);
		}
		else
		{
			doc.AppendChild(doc.CreateElement("WebServices"));
		}
		return doc;
	}

	internal static void SaveData(XmlDocument inDoc)
	{
		inDoc.Save(DataPath());
	}

	// The first element of that kind under the node whose attribute has that (non-empty) value.
	internal static XmlElement Find(XmlNode inNode, string inKind, string inAttribute, string inValue)
	{
		if (string.IsNullOrEmpty(inValue))
		{
			return null;
		}
		foreach (XmlElement e in inNode.SelectNodes(".//" + inKind))
		{
			if (string.Equals(e.GetAttribute(inAttribute), inValue, StringComparison.OrdinalIgnoreCase))
			{
				return e;
			}
		}
		return null;
	}

	// The child whose token is set (the logged-in player), or null for a guest.
	internal static XmlElement FindCurrentChild(XmlDocument inDoc)
	{
		return Find(inDoc, "Child", "Token", mToken);
	}

	private static string DataPath()
	{
		return Path.Combine(Application.persistentDataPath, "WebServices.xml");
	}

	private static UserInfo NewUserInfo(XmlElement inChild)
	{
		UserInfo info = new UserInfo();
		info.UserID = inChild.GetAttribute("UserID");
		info.Name = inChild.GetAttribute("Name");
		info.DisplayName = inChild.GetAttribute("DisplayName");
		return info;
	}

	private static string NewToken(XmlDocument inDoc, XmlElement inAccount)
	{
		string token = Guid.NewGuid().ToString("N");
		inAccount.SetAttribute("Token", token);
		SaveData(inDoc);
		return token;
	}

	// Offline, the call answers ERROR.
	private static bool IsReachable(WsServiceType inType, WsServiceEventHandler inCallback, object inUserData)
	{
		if (pIsOffline)
		{
			Post(inType, WsServiceEvent.ERROR, null, inCallback, inUserData);
		}
		return !pIsOffline;
	}

	private static void Answer(WsServiceType inType, object inObject, WsServiceEventHandler inCallback, object inUserData)
	{
		Post(inType, WsServiceEvent.COMPLETE, inObject, inCallback, inUserData);
	}

	private static void Post(WsServiceType inType, WsServiceEvent inEvent, object inObject, WsServiceEventHandler inCallback, object inUserData)
	{
		UtWWWAsync.AnswerLater(delegate
		{
			inCallback(inType, inEvent, inEvent == WsServiceEvent.COMPLETE ? 1f : 0f, inObject, inUserData);
		});
	}
}
