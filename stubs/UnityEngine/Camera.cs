// Stand-in for the engine's Camera: a perspective camera looking along its transform's forward,
// projecting to the whole screen in engine pixels (origin bottom left).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);

		// The enabled camera tagged "MainCamera" on an active scene object, else the first enabled one.
		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (Camera c in allCameras)
				{
					if (c.CompareTag("MainCamera"))
					{
						return c;
					}
					if (first == null)
					{
						first = c;
					}
				}
				return first;
			}
		}

		public static Camera[] allCameras
		{
			get
			{
				List<Camera> list = new List<Camera>();
				foreach (Object o in Object.sLiveObjects)
				{
					Camera c = o as Camera;
					if (c != null && c.mEnabled && c.mGameObject != null && c.mGameObject.mActive && !c.mGameObject.mIsAsset)
					{
						list.Add(c);
					}
				}
				return list.ToArray();
			}
		}

		public float aspect
		{
			get { return pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f; }
		}

		public Rect pixelRect
		{
			get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); }
		}

		public int pixelWidth { get { return (int)pixelRect.width; } }
		public int pixelHeight { get { return (int)pixelRect.height; } }

		// x, y in pixels; z is the distance in front of the camera along its forward.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			Rect pr = pixelRect;
			return new Vector3(pr.x + v.x * pr.width, pr.y + v.y * pr.height, v.z);
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Transform t = transform;
			Vector3 local = Quaternion.Inverse(t.rotation) * (position - t.position);
			float tanHalf = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float z = local.z;
			if (Math.Abs(z) < 1E-06f)
			{
				z = z < 0f ? -1E-06f : 1E-06f;
			}
			float nx = local.x / (z * tanHalf * aspect);
			float ny = local.y / (z * tanHalf);
			return new Vector3((nx + 1f) * 0.5f, (ny + 1f) * 0.5f, local.z);
		}

		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			Rect pr = pixelRect;
			return new Vector3((position.x - pr.x) / pr.width, (position.y - pr.y) / pr.height, position.z);
		}

		// A ray from the near plane through the screen position.
		public Ray ScreenPointToRay(Vector3 position)
		{
			Transform t = transform;
			Vector3 dir = ViewDirection(position);
			Vector3 worldDir = t.rotation * dir;
			return new Ray(t.position + worldDir * nearClipPlane, worldDir);
		}

		// The view-space direction through a screen point, with z = 1.
		Vector3 ViewDirection(Vector3 screen)
		{
			Vector3 v = ScreenToViewportPoint(screen);
			float nx = v.x * 2f - 1f;
			float ny = v.y * 2f - 1f;
			float tanHalf = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector3(nx * tanHalf * aspect, ny * tanHalf, 1f);
		}
	}
}
