// Stand-in for the Amazon in-app purchasing plugin: the requests; their answers come back through
// AmazonIAPEventListener. Billing answers unpaid.
public static class AmazonIAP
{
	public static void initiateItemDataRequest(string[] inSkus)
	{
		throw new System.NotImplementedException();
	}

	public static void initiatePurchaseRequest(string inSku)
	{
		throw new System.NotImplementedException();
	}
}
