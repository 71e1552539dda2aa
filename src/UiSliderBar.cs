using UnityEngine;

/// <summary>
/// A slider whose knob position goes from 0 to 1. The bar is the item's bitmap; the knob, its
/// first child, sits along the bar's longer side. Holding the mouse on the bar moves the knob
/// there and scrolls the interface's menus that use this slider.
/// </summary>
public class UiSliderBar : UiItem
{
	protected float		mSliderPosition		= 0;

	public UiSliderBar( UiItemInfo info) : base( info)
	{
	}

	public void SetSliderPosition( float val)
	{
		mSliderPosition = Mathf.Clamp( val, 0f, 1f);
		UiItem knob = FindChildItemAt( 0);
		if ( knob == null)	return;
		Rect bar = GetLayoutRect();
		Rect k = knob.GetLayoutRect();
		if ( bar.width >= bar.height)	knob.SetPosition( mSliderPosition * ( bar.width - k.width), knob.GetPosition().y);
		else							knob.SetPosition( knob.GetPosition().x, mSliderPosition * ( bar.height - k.height));
	}

	protected override void UpdateInput()
	{
		base.UpdateInput();
		if ( mInterface == null || mInterface.mMouseDownItem != this)	return;
		Rect bar = GetLayoutRect();
		Vector2 m = mInterface.GetMousePosition();
		SetSliderPosition( bar.width >= bar.height ? ( m.x - bar.x) / bar.width : ( m.y - bar.y) / bar.height);
		foreach ( UiMenu menu in mInterface.mMenus)
		{
			if ( menu.mSliderItem == this)	menu.UpdateSliderVal( mSliderPosition);
		}
	}
}
