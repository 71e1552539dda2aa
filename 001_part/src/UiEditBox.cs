/// <summary>
/// A text item the user types into; 0 characters means no limit.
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
}
