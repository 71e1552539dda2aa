using System;

/// <summary>
/// A pack of gems bought with real money: the billing product ID and the number of gems.
/// </summary>
[Serializable]
public class GemsData : SlideStoreData
{
	public string	productID;
	public int		quantity;
}
