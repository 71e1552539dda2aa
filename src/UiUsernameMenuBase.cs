/*
 * Scroll menu that holds a list of DisplayName records and shows each one as a copied text item.
 * The selected row is always two rows below the top visible index. Scrolling and row picks call
 * SetSelection on the parent, which must be a UiUsernameMain or the cast fails. Initialize must
 * run first, because SetItemRect reads mParentInterface without a null check.
 */
using System.Collections.Generic;
using UnityEngine;

public class UiUsernameMenuBase : UiScrollMenu
{
    /// <summary>
    /// Time accumulated since the last Scroll click. Once it passes 0.3 seconds, OnScroll starts
    /// repeating.
    /// </summary>
    float mHoldTime = 0;
    float mPrevScrolledTime = 0.5f;

    UiItem mNamePart = null;

    List<DisplayName> mNames = new List<DisplayName>();

    public UiUsernameMenuBase() : base()
    {
        // no op
    }

    public override void Initialize(UiInterface parentInt)
    {
        base.Initialize(parentInt);
        SetItemRect();
    }

    public void OnScroll(int direction)
    {
        // For the first 0.3 seconds of a hold, calls only add frame time. After that, the menu
        // scrolls at most once per parent _ScrollUpdateTime seconds of real time.
        if (mHoldTime > 0.3f)
        {
            if ((Time.realtimeSinceStartup - mPrevScrolledTime) > ((UiUsernameMain)mParentInterface)._ScrollUpdateTime)
            {
                Scroll(direction);
                mPrevScrolledTime = Time.realtimeSinceStartup;
            }
        }
        else
        {
            mHoldTime += Time.deltaTime;
        }
    }
    public override void ProcessClicked(UiItem item)
    {
        base.ProcessClicked(item);

        // Clicking any item whose name contains "Scroll" restarts the hold delay.
        if (item.GetName().Contains("Scroll"))
        {
            mHoldTime = 0.0f;
        }
    }

    public override void OnScrolled(float dir)
    {
        base.OnScrolled(dir);

        if (mParentInterface != null)
        {
            ((UiUsernameMain)mParentInterface).SetSelection();
        }
    }

    /// <summary>
    /// fetches the middle item's data
    /// </summary>
    public DisplayName GetSelectedDisplayNameData()
    {
        // The selection slot is the top visible index plus two, so a top index of 3 selects
        // mNames[5]. Returns null when that is past the end of the list.
        int idx = GetTopItemIdx() + 2;

        if (mNames.Count > idx)
        {
            return mNames[idx];
        }

        return null;
    }

    public string GetNameUnderSelection()
    {
        int idx = GetTopItemIdx() + 2;

        // A negative index is clamped to the first name.
        if (idx < 0)
        {
            idx = 0;
        }

        if (mNames.Count > idx)
        {
            return mNames[idx].Name;
        }

        return null;
    }

    /// <summary>
    /// returns a visible, interactive text item for a name
    /// </summary>
    public UiItem GetLoadingItem(string name)
    {
        if (mParentInterface != null)
        {
            // Each call makes a new copy of the TxtNamePart template and replaces the earlier
            // reference in mNamePart.
            mNamePart = mParentInterface.DuplicateItem("TxtNamePart");

            mNamePart.SetCenterReg(true);
            mNamePart.SetVisibility(true);
            mNamePart.SetPosition(0.0f, 0.0f);
            mNamePart.SetText(name);
            mNamePart.SetInteractive(true);
            return mNamePart;
        }

        return null;
    }

    private void SetItemRect()
    {
        // Finds the _ItemInfo entry with the same name as a fresh TxtNamePart copy and sets its
        // text rect to this menu's _ItemRect. If no entry matches, nothing changes.
        mNamePart = mParentInterface.DuplicateItem("TxtNamePart");

        int idx = 0;

        for (; idx < mParentInterface._ItemInfo.Length; idx++)
        {
            if (mParentInterface._ItemInfo[idx]._Name == mNamePart.GetName())
            {
                break;
            }
        }

        if (idx == mParentInterface._ItemInfo.Length)
        {
            return;
        }

        mParentInterface._ItemInfo[idx]._TextRect = new Rect(_ItemRect.xMin, _ItemRect.yMin, _ItemRect.width, _ItemRect.height);
    }

    public override void ProcessSelected(UiItem item, int index)
    {
        base.ProcessSelected(item, index);

        // only respond to text items past the padding
        // that hold a non-empty string
        if (index > 1 && item as UiText != null && ((UiText)item).GetText() != string.Empty)
        {
            // Setting the top index to index - 2 moves the clicked row into the selection slot.
            // For example, index 4 gives a top index of 2, and 2 + 2 = 4.
            SetTopItemIdx(index - 2);
            ((UiUsernameMain)mParentInterface).SetSelection();
        }
    }

    public virtual void AddUserData(DisplayName userdata)
    {
        // The name is added before the item is named, so the name uses the new count and the first
        // entry becomes "data1".
        mNames.Add(userdata);

        UiItem cloned_item = AddItem(GetLoadingItem(userdata.Name));
        cloned_item.SetName("data" + mNames.Count);
    }

}
