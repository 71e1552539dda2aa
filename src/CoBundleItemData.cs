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
	private int mPending;

	public UiItem GetItem()
	{
		return mUiItem;
	}

	public void SetItem(UiItem inItem)
	{
		mUiItem = inItem;
	}

	public bool IsNotLoaded()
	{
		return !mIsLoaded;
	}

	// Loads each resource that is named ("bundle/asset"); once all have answered (a missing one
	// too), OnAllDownloaded. The count holds one for this call, so none finishes before all start.
	public void LoadResource()
	{
		mPending = 1;
		foreach (CoBundleResData res in new CoBundleResData[] { _ItemTextureData, _ItemRVOData })
		{
			int slash = res.pResName.LastIndexOf('/');
			if (slash > 0)
			{
				mPending++;
				RsResourceManager.LoadAssetFromBundle(res.pResName.Substring(0, slash), res.pResName.Substring(slash + 1), ResLoaded, typeof(Object));
			}
		}
		ResLoaded(null, RsResourceLoadEvent.COMPLETE, 1f, null);
	}

	private void ResLoaded(string inURL, RsResourceLoadEvent inEvent, float inProgress, object inObject)
	{
		if (inURL == _ItemTextureData.pResName)
		{
			_IconTexture = inObject as Texture;
		}
		if (--mPending == 0)
		{
			mIsLoaded = true;
			OnAllDownloaded();
		}
	}

	// Shows the icon on the item that stands for it.
	public virtual void OnAllDownloaded()
	{
		mUiItem.SetTexture(_IconTexture);
	}
}
