using UnityEngine;

/// <summary>
/// Base class for level up DB and big boss end DB UIs
/// </summary>
public class UiBaseAchievements : UiInterface {

    public UiBaseAchievements()
    {
    }

    /// <summary>
    /// Empty by default; UiLevelUpItemData calls it when its item finishes downloading, and
    /// subclasses override it to show the icon.
    /// </summary>
    public virtual void OnItemLoaded(UiLevelUpItemData idata)
    {
    }
}

/// <summary>
/// UI group for level up menu
/// </summary>
public class UiLevelUpItemData : CoBundleItemData {
    //menu
    public UiBaseAchievements _Menu;
    //item 
    public ItemData mItem;
    //prefab res. name
    public string _PrefResName = string.Empty;
    //texture res. name
    public string _TextResName = string.Empty;
    //Item ID
    public int _ItemID = -1;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="menu"></param>
    /// <param name="item"></param>
    public UiLevelUpItemData(UiBaseAchievements menu, ItemData item)
    {
        mItem = item;
        string texResName = string.Empty;
        // Only the first texture entry is used; a null or empty texture list leaves _TextResName
        // empty.
        if(item.Texture != null && item.Texture.Length > 0)
            texResName = item.Texture[0].TextureName;
        _Menu = menu;
        _ItemTextureData.Init(item.IconName);
        _PrefResName = item.AssetName;
        _TextResName = texResName;
        _ItemID = item.ItemID;
    }

    /// <summary>
    /// Callback to be called when all items are downloaded
    /// </summary>
    public override void OnAllDownloaded()
    {
        base.OnAllDownloaded();

        // Hands the loaded data back to the menu passed to the constructor.
        _Menu.OnItemLoaded(this);
    }
}
