// Stand-in for the In-App Billing (Prime31, Android) plugin: the requests; their answers come back
// through IABAndroidEventListener on a later frame. Billing is supported but answers unpaid: a
// purchase fails and a restore restores nothing.
public static class IABAndroid
{
	// Only a test sets this: purchases are then paid and succeed.
	public static bool pTestPurchasesPaid;

	public static void init(string inPublicKey)
	{
		Send("OnIsBillingSupported", true);
	}

	public static void startCheckBillingAvailableRequest()
	{
		Send("OnIsBillingSupported", true);
	}

	public static void purchaseProduct(string inProductID)
	{
		if (pTestPurchasesPaid)
		{
			Send("OnPurchaseSuccessful", inProductID);
		}
		else
		{
			Send("OnPurchaseFailed", "no payment can be made: " + inProductID);
		}
	}

	public static void restoreTransactions()
	{
		Send("OnRestoreTransactionsSuccess", null);
	}

	// The plugin's event, on a later frame, to the listener if there is one.
	private static void Send(string inMessage, object inArg)
	{
		UtWWWAsync.AnswerLater(delegate
		{
			if (IABAndroidEventListener.pInstance != null)
			{
				IABAndroidEventListener.pInstance.Relay(inMessage, inArg);
			}
		});
	}
}
