// Stand-in for the Amazon in-app purchasing plugin: the receipt of a purchase.
public class AmazonReceipt
{
	public string sku;
}
