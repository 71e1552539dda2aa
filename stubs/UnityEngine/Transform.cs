// Stand-in for the engine's Transform: position, rotation and scale of a GameObject and its place
// in the parent/child hierarchy. World values are computed through the parents.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Vector3 mLocalPosition = Vector3.zero;
		internal Quaternion mLocalRotation = Quaternion.identity;
		internal Vector3 mLocalScale = Vector3.one;
		internal Transform mParent;
		internal List<Transform> mChildren = new List<Transform>();

		internal Transform()
		{
		}

		public Vector3 localPosition
		{
			get { return mLocalPosition; }
			set { mLocalPosition = value; }
		}

		public Quaternion localRotation
		{
			get { return mLocalRotation; }
			set { mLocalRotation = value; }
		}

		public Vector3 localScale
		{
			get { return mLocalScale; }
			set { mLocalScale = value; }
		}

		public Vector3 position
		{
			get { return mParent != null ? mParent.TransformPoint(mLocalPosition) : mLocalPosition; }
			set { mLocalPosition = mParent != null ? mParent.InverseTransformPoint(value) : value; }
		}

		public Quaternion rotation
		{
			get { return mParent != null ? mParent.rotation * mLocalRotation : mLocalRotation; }
			set { mLocalRotation = mParent != null ? Quaternion.Inverse(mParent.rotation) * value : value; }
		}

		// World scale, ignoring the skew that rotated parents with uneven scale would give.
		public Vector3 lossyScale
		{
			get { return mParent != null ? Vector3.Scale(mParent.lossyScale, mLocalScale) : mLocalScale; }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
		}

		public Vector3 up
		{
			get { return rotation * Vector3.up; }
		}

		// Setting the parent keeps the world position, rotation and scale, as in the engine.
		public Transform parent
		{
			get { return mParent; }
			set
			{
				if (ReferenceEquals(value, mParent))
				{
					return;
				}
				if (value != null && value.IsChildOf(this))
				{
					Debug.LogError("Cannot make " + name + " a child of its own child " + value.name);
					return;
				}
				if (value != null && value.mGameObject.mIsAsset && !mGameObject.mIsAsset)
				{
					// a child of a prefab is part of the prefab
					PlayerLoop.MakeAsset(mGameObject);
				}
				Vector3 worldPos = position;
				Quaternion worldRot = rotation;
				Vector3 worldScale = lossyScale;
				if (mParent != null)
				{
					mParent.mChildren.Remove(this);
				}
				mParent = value;
				if ((object)value != null)
				{
					value.mChildren.Add(this);
				}
				position = worldPos;
				rotation = worldRot;
				mLocalScale = mParent != null ? DivideSafe(worldScale, mParent.lossyScale) : worldScale;
			}
		}

		public Transform root
		{
			get
			{
				Transform t = this;
				while (t.mParent != null)
				{
					t = t.mParent;
				}
				return t;
			}
		}

		public int childCount { get { return mChildren.Count; } }

		public Transform GetChild(int index)
		{
			return mChildren[index];
		}

		public bool IsChildOf(Transform parent)
		{
			for (Transform t = this; t != null; t = t.mParent)
			{
				if (ReferenceEquals(t, parent))
				{
					return true;
				}
			}
			return false;
		}

		// A path of child names separated by '/', looked up from this transform (inactive children too).
		public Transform Find(string name)
		{
			if (name == null)
			{
				return null;
			}
			Transform cur = this;
			string[] parts = name.Split('/');
			foreach (string part in parts)
			{
				if (part.Length == 0)
				{
					continue;
				}
				Transform next = null;
				foreach (Transform child in cur.mChildren)
				{
					if (!child.mDestroyed && child.name == part)
					{
						next = child;
						break;
					}
				}
				if (next == null)
				{
					return null;
				}
				cur = next;
			}
			return cur;
		}

		/// <summary>
		/// This stub enumerates a copy of the child list, so children added, removed or reparented
		/// during a foreach leave the loop unchanged. The engine's enumerator instead reads the
		/// live children by index.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return new List<Transform>(mChildren).GetEnumerator();
		}

		public Vector3 TransformPoint(Vector3 position)
		{
			Vector3 p = mLocalPosition + mLocalRotation * Vector3.Scale(mLocalScale, position);
			return mParent != null ? mParent.TransformPoint(p) : p;
		}

		public Vector3 InverseTransformPoint(Vector3 position)
		{
			Vector3 p = mParent != null ? mParent.InverseTransformPoint(position) : position;
			return DivideSafe(Quaternion.Inverse(mLocalRotation) * (p - mLocalPosition), mLocalScale);
		}

		public Vector3 TransformDirection(Vector3 direction)
		{
			return rotation * direction;
		}

		public void Translate(Vector3 translation)
		{
			Translate(translation, Space.Self);
		}

		public void Translate(Vector3 translation, Space relativeTo)
		{
			if (relativeTo == Space.World)
			{
				position += translation;
			}
			else
			{
				position += TransformDirection(translation);
			}
		}

		public void Translate(float x, float y, float z)
		{
			Translate(new Vector3(x, y, z), Space.Self);
		}

		public void Rotate(Vector3 eulerAngles, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(eulerAngles);
			if (relativeTo == Space.Self)
			{
				mLocalRotation = mLocalRotation * q;
			}
			else
			{
				rotation = q * rotation;
			}
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			Rotate(new Vector3(xAngle, yAngle, zAngle), Space.Self);
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		static Vector3 DivideSafe(Vector3 a, Vector3 b)
		{
			return new Vector3(b.x != 0f ? a.x / b.x : 0f, b.y != 0f ? a.y / b.y : 0f, b.z != 0f ? a.z / b.z : 0f);
		}
	}
}
