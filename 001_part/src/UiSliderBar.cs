using UnityEngine;

/// <summary>
/// A slider whose knob position goes from 0 to 1.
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
	}
}
