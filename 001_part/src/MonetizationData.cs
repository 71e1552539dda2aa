/// <summary>
/// The promotional messages of the product: the title-screen prompt and the registration offer.
/// </summary>
public static class MonetizationData
{
	public static void Init()
	{
		throw new System.NotImplementedException();
	}

	public static PromptMsg GetMonetizationMessagePrompt()
	{
		throw new System.NotImplementedException();
	}

	public static RegisterMsg GetMonetizationRegisterMessage()
	{
		throw new System.NotImplementedException();
	}
}
