using System.Collections.Generic;

/// <summary>
/// Keeps the touch listeners, highest priority first.
/// </summary>
public class TouchManager
{
	class Listener
	{
		public ITouchCallback	mCallback;
		public int				mPriority;
	}

	static List<Listener> mListeners = new List<Listener>();

	public static void AddListener( ITouchCallback inCallback, int inPriority)
	{
		if ( inCallback == null)	return;
		RemoveListener( inCallback);

		Listener l = new Listener();
		l.mCallback = inCallback;
		l.mPriority = inPriority;

		int idx = 0;
		while ( idx < mListeners.Count && mListeners[idx].mPriority >= inPriority)	idx++;
		mListeners.Insert( idx, l);
	}

	public static void RemoveListener( ITouchCallback inCallback)
	{
		for ( int i = mListeners.Count - 1; i >= 0; i--)
		{
			if ( mListeners[i].mCallback == inCallback)	mListeners.RemoveAt( i);
		}
	}
}
