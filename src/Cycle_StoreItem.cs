/*
 * Serializable data for a store entry; the gold variant adds a coin count.
 */
using System;
using UnityEngine;

[Serializable]
public class StoreItem
{
	public Texture _Icon;
	public string _Cost;
	public LocaleString _Description;
	public LocaleString _Title;
	public string _AppStoreID;		
}

[Serializable]
public class GoldItem : StoreItem
{
	public int _NumberOfCoins;
}
