using System.Xml;

// Stand-in for the studio's achievement service: the logged-in child's achievements are kept as
// Achievement elements in the web services' data file (see WsWebService); a guest has none.
public static class UserAchievementTask
{
	public static void Set(int inAchievementID, int inValue, string inData)
	{
		XmlDocument doc = WsWebService.LoadData();
		XmlElement child = WsWebService.FindCurrentChild(doc);
		if (child == null || WsWebService.pIsOffline)
		{
			return;
		}
		XmlElement achievement = WsWebService.Find(child, "Achievement", "ID", inAchievementID.ToString());
		if (achievement == null)
		{
			achievement = doc.CreateElement("Achievement");
			child.AppendChild(achievement);
		}
		achievement.SetAttribute("ID", inAchievementID.ToString());
		achievement.SetAttribute("Value", inValue.ToString());
		achievement.SetAttribute("Data", inData);
		achievement.SetAttribute("Date", System.DateTime.Now.ToString("yyyy-MM-dd"));
		WsWebService.SaveData(doc);
	}
}
