using UnityEngine;

/// <summary>
/// An item that shows a 3D object (a transform of the scene) in an interface; its renderers are
/// turned on and off with the item.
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

	/// <summary>
	/// Shows the object only while the item is visible, unless inForce.
	/// </summary>
	public override void Set3DItemVisibilityRecursive( bool t, bool inForce)
	{
		if ( mObject != null)
		{
			foreach ( Renderer r in mObject.GetComponentsInChildren<Renderer>())
			{
				r.enabled = t && ( mVisible || inForce);
			}
		}
		base.Set3DItemVisibilityRecursive( t, inForce);
	}
}
