using UnityEngine;

/// <summary>
/// The mouse cursor: the named cursor (from _Cursors) is drawn at the mouse; the default cursor is
/// the system's. With auto-hide on, the cursor hides once mHideCursorTimer passes _HideTime; with
/// hover auto-hide on, moving the mouse shows it again. A locked cursor changes only to another
/// locked one or back to the default. It makes its own object when none is in the scene.
/// </summary>
public class UiCursorManager : MonoBehaviour
{
	static UiCursorManager	mInstance;

	public Texture2D[]		_Cursors			= new Texture2D[0];
	public float			_HideTime			= 3f;

	[System.NonSerialized]
	public float			mHideCursorTimer	= 0;

	static bool				mAutoHide			= false;
	static bool				mHoverAutoHide		= false;
	static string			mCursorName			= string.Empty;
	static bool				mCursorLocked		= false;

	Vector3					mLastMousePosition;

	public static UiCursorManager pCursorManager
	{
		get
		{
			if ( mInstance == null)
			{
				mInstance = new GameObject( "UiCursorManager").AddComponent<UiCursorManager>();
			}
			return mInstance;
		}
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
		if ( mCursorLocked && !inLock)	return;
		mCursorName = inName;
		mCursorLocked = inLock;
	}

	public static void SetDefaultCursor()
	{
		mCursorName = string.Empty;
		mCursorLocked = false;
	}

	public void Update()
	{
		if ( mHoverAutoHide && Input.mousePosition != mLastMousePosition)	mHideCursorTimer = 0;
		mLastMousePosition = Input.mousePosition;
		mHideCursorTimer += Time.deltaTime;
	}

	public void OnGUI()
	{
		GUI.depth = -20000;
		if ( mCursorName.Length == 0 || ( mAutoHide && mHideCursorTimer > _HideTime))	return;
		foreach ( Texture2D t in _Cursors)
		{
			if ( t != null && t.name == mCursorName)
			{
				GUI.DrawTexture( new Rect( Input.mousePosition.x, Screen.height - Input.mousePosition.y, t.width, t.height), t);
				return;
			}
		}
	}
}
