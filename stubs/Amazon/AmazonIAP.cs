// Stand-in for the Amazon in-app purchasing plugin: the requests; their answers come back through
// AmazonIAPEventListener on a later frame. It answers unpaid: the item data request fails and a
// purchase fails.
public static class AmazonIAP
{
	public static void initiateItemDataRequest(string[] inSkus)
	{
		Send("OnProductListRequestFailed", "no item data");
	}

	public static void initiatePurchaseRequest(string inSku)
	{
		Send("OnAmazonPurchaseFailed", null);
	}

	// The plugin's event, on a later frame, to the listener if there is one.
	internal static void Send(string inMessage, object inArg)
	{
		UtWWWAsync.AnswerLater(delegate
		{
			if (AmazonIAPEventListener.pInstance != null)
			{
				AmazonIAPEventListener.pInstance.Relay(inMessage, inArg);
			}
		});
	}
}
