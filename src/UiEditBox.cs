using UnityEngine;

/// <summary>
/// A text item the user types into; 0 characters means no limit. It is drawn as a text field,
/// which a click focuses and which then takes the typed text ('\b' deletes).
/// </summary>
public class UiEditBox : UiText
{
	protected int	mMaxNumCharacters	= 0;

	public UiEditBox( UiItemInfo info) : base( info)
	{
	}

	public void SetMaxNumCharacters( int num)
	{
		mMaxNumCharacters = num;
		SetText( GetText());
	}

	public override void SetText( string inText)
	{
		if ( inText == null)	inText = string.Empty;
		if ( mMaxNumCharacters > 0 && inText.Length > mMaxNumCharacters)
		{
			inText = inText.Substring( 0, mMaxNumCharacters);
		}
		base.SetText( inText);
	}

	protected override void Draw( Rect r)
	{
		DrawTexture( r, GetDrawTexture());
		GUIStyle style = mItemInfo._Skin != null ? mItemInfo._Skin.textField : GUI.skin.textField;
		GUI.SetNextControlName( mName);
		SetText( GUI.TextField( r, GetText(), mMaxNumCharacters > 0 ? mMaxNumCharacters : -1, style));
	}
}
