using UnityEngine;

/// <summary>
/// A message dialog: its text (item TxtMessage) and the buttons BtnYes, BtnNo, BtnOK and BtnClose;
/// a button sends its message (_YesMessage ...) to _MessageObject, when both are set.
/// </summary>
public class UiGenericDB : UiInterface
{
	public GameObject	_MessageObject;
	public string		_YesMessage		= string.Empty;
	public string		_NoMessage		= string.Empty;
	public string		_OKMessage		= string.Empty;
	public string		_CloseMessage	= string.Empty;

	protected UiItem	mTxtMessage;
	protected UiItem	mBtnYes;
	protected UiItem	mBtnNo;
	protected UiItem	mBtnOK;
	protected UiItem	mBtnClose;

	public override void Initialize()
	{
		base.Initialize();
		mTxtMessage = FindItem( "TxtMessage");
		mBtnYes = FindItem( "BtnYes");
		mBtnNo = FindItem( "BtnNo");
		mBtnOK = FindItem( "BtnOK");
		mBtnClose = FindItem( "BtnClose");
	}

	public void SetButtonVisibility( bool inYes, bool inNo, bool inOK, bool inClose)
	{
		mBtnYes.SetVisibility( inYes);
		mBtnNo.SetVisibility( inNo);
		mBtnOK.SetVisibility( inOK);
		mBtnClose.SetVisibility( inClose);
	}

	/// <summary>
	/// inLocalize: inText is a string-table id (kept as the text when the table lacks it).
	/// </summary>
	public void SetText( string inText, bool inLocalize)
	{
		int id;
		if ( inLocalize && int.TryParse( inText, out id))
		{
			inText = StringTable.GetStringData( id, inText);
		}
		mTxtMessage.SetText( inText);
	}

	public override void ProcessClicked( UiItem item)
	{
		base.ProcessClicked( item);
		if ( item == mBtnYes)			SendButtonMessage( _YesMessage);
		else if ( item == mBtnNo)		SendButtonMessage( _NoMessage);
		else if ( item == mBtnOK)		SendButtonMessage( _OKMessage);
		else if ( item == mBtnClose)	SendButtonMessage( _CloseMessage);
		MarkInputProcessed();
	}

	// The interface that was exclusive before an alert, with its mask: given back when it closes.
	UiInterface	mPrevExclusive;
	Texture2D	mPrevMask;

	// Takes the input over all else, as an alert does, until Close.
	public void SetAlertExclusive()
	{
		mPrevExclusive = _GlobalExclusiveInt;
		mPrevMask = mExclusiveMask;
		SetExclusive( this, null);
	}

	// Closes the dialog (ending its exclusive hold; an alert gives it back to the one before).
	public void Close()
	{
		Destroy( gameObject);
		if ( mPrevExclusive != null)	SetExclusive( mPrevExclusive, mPrevMask);
	}

	void SendButtonMessage( string inMessage)
	{
		if ( _MessageObject != null && !string.IsNullOrEmpty( inMessage))
		{
			_MessageObject.SendMessage( inMessage);
		}
	}
}
