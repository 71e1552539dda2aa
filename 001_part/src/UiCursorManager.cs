using UnityEngine;

/// <summary>
/// The mouse cursor: its name and whether it hides by itself after a while.
/// </summary>
public class UiCursorManager : MonoBehaviour
{
	static UiCursorManager	mInstance;

	[System.NonSerialized]
	public float			mHideCursorTimer	= 0;

	static bool				mAutoHide			= false;
	static bool				mHoverAutoHide		= false;
	static string			mCursorName			= string.Empty;
	static bool				mCursorLocked		= false;

	public static UiCursorManager pCursorManager
	{
		get { return mInstance; }
	}

	public void Awake()
	{
		mInstance = this;
	}

	public static void SetAutoHide( bool t)
	{
		mAutoHide = t;
	}

	public static void SetHoverAutoHide( bool t)
	{
		mHoverAutoHide = t;
	}

	public static void SetCursor( string inName, bool inLock)
	{
		mCursorName = inName;
		mCursorLocked = inLock;
	}

	public static void SetDefaultCursor()
	{
		mCursorName = string.Empty;
		mCursorLocked = false;
	}
}
