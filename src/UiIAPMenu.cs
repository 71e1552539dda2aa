/*
 * Store scroll menu: selecting an entry highlights the entry's parent item and then tells the
 * owning UiIAP interface to act on the selection.
 */
using UnityEngine;

public class UiIAPMenu : UiScrollMenu
{
    private UiIAP mUiIAP = null;

    public override void Start()
    {
        base.Start();
        mUiIAP = (UiIAP)mParentInterface;
    }

    public override void ProcessSelected(UiItem item, int idx)
    {
        base.ProcessSelected(item, idx);
        SetSelectedItem(item.GetParentItem());
        mUiIAP.SelectItem();
    }
}
