using System.IO;
using System.Xml.Serialization;

/// <summary>
/// The promotional messages of the product: the title-screen prompts and the registration offer,
/// which Init reads from Data/Store/Monetization.xml.
/// </summary>
public static class MonetizationData
{
	/// <summary>
	/// The monetization data file.
	/// </summary>
	public class Messages
	{
		public PromptMsg Prompt;
		public RegisterMsg Register;
	}

	private static Messages mMessages;

	public static void Init()
	{
		RsResourceManager.Load("RS_DATA/Store/Monetization.xml", MessagesLoaded);
	}

	private static void MessagesLoaded(string inURL, RsResourceLoadEvent inEvent, float inProgress, object inObject)
	{
		if (inEvent == RsResourceLoadEvent.ERROR)
		{
			UtDebug.LogError("Monetization data missing: " + inURL);
			return;
		}
		mMessages = (Messages)new XmlSerializer(typeof(Messages)).Deserialize(new StringReader((string)inObject));
	}

	public static PromptMsg GetMonetizationMessagePrompt()
	{
		return mMessages != null ? mMessages.Prompt : null;
	}

	public static RegisterMsg GetMonetizationRegisterMessage()
	{
		return mMessages != null ? mMessages.Register : null;
	}
}
