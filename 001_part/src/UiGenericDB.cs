using UnityEngine;

/// <summary>
/// A message dialog with yes / no / OK / close buttons; a button sends its message (_OKMessage ...)
/// to _MessageObject.
/// </summary>
public class UiGenericDB : UiInterface
{
	public GameObject	_MessageObject;
	public string		_YesMessage		= string.Empty;
	public string		_NoMessage		= string.Empty;
	public string		_OKMessage		= string.Empty;
	public string		_CloseMessage	= string.Empty;

	public void SetButtonVisibility( bool inYes, bool inNo, bool inOK, bool inClose)
	{
		throw new System.NotImplementedException();
	}

	public void SetText( string inText, bool inLocalize)
	{
		throw new System.NotImplementedException();
	}
}
