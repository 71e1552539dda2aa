using UnityEngine;

/// <summary>
/// User data of a UI item whose resources come from asset bundles: it loads them and calls
/// OnAllDownloaded when all are there.
/// </summary>
public class CoBundleItemData
{
	public CoBundleResData _ItemTextureData = new CoBundleResData();
	public CoBundleResData _ItemRVOData = new CoBundleResData();
	public Texture _IconTexture;

	protected UiItem mUiItem;
	protected bool mIsLoaded;

	public UiItem GetItem()
	{
		return mUiItem;
	}

	public bool IsNotLoaded()
	{
		return !mIsLoaded;
	}

	public void LoadResource()
	{
		throw new System.NotImplementedException();
	}

	public virtual void OnAllDownloaded()
	{
		throw new System.NotImplementedException();
	}
}
