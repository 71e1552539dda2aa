using UnityEngine;

/// <summary>
/// An item that shows a 3D object (a transform of the scene) in an interface.
/// </summary>
public class UiItem3D : UiItem
{
	protected Transform		mObject;

	public UiItem3D( Transform obj, int px, int py, int priority)
	{
		mObject = obj;
		if ( obj != null)
		{
			mName = obj.name;
			mItemInfo._Name = obj.name;
		}
		mPosition = new Vector2( px, py);
		mPriority = priority;
		UpdateRect();
	}

	public override void Set3DItemVisibilityRecursive( bool t, bool inForce)
	{
		throw new System.NotImplementedException();
	}
}
