using UnityEngine;

/// <summary>
/// The player's avatar as the framework sees it: its state, its toolbar and its name label.
/// </summary>
public static class AvAvatar
{
	private static AvAvatarState mState = AvAvatarState.NONE;
	private static GameObject mToolbar;
	private static bool mDisplayNameVisible = true;

	public static AvAvatarState pState
	{
		get { return mState; }
		set { mState = value; }
	}

	public static GameObject pToolbar
	{
		get { return mToolbar; }
		set { mToolbar = value; }
	}

	public static void SetDisplayNameVisible(bool visible)
	{
		mDisplayNameVisible = visible;
	}
}
