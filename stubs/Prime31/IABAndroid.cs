// Stand-in for the In-App Billing (Prime31, Android) plugin: the requests; their answers come back
// through IABAndroidEventListener. Billing answers unpaid.
public static class IABAndroid
{
	public static void init(string inPublicKey)
	{
		throw new System.NotImplementedException();
	}

	public static void startCheckBillingAvailableRequest()
	{
		throw new System.NotImplementedException();
	}

	public static void purchaseProduct(string inProductID)
	{
		throw new System.NotImplementedException();
	}

	public static void restoreTransactions()
	{
		throw new System.NotImplementedException();
	}
}
