// Stand-in for the engine's Renderer: whether the object is drawn, and with which material.
namespace UnityEngine
{
	public class Renderer : Component
	{
		internal bool mEnabled = true;
		internal Material mSharedMaterial;
		internal Material mInstanceMaterial;

		public bool enabled
		{
			get { return mEnabled; }
			set { mEnabled = value; }
		}

		public bool isVisible { get { return mEnabled && mGameObject != null && mGameObject.mActive; } }

		public Material sharedMaterial
		{
			get { return mInstanceMaterial != null ? mInstanceMaterial : mSharedMaterial; }
			set
			{
				mSharedMaterial = value;
				mInstanceMaterial = null;
			}
		}

		// The renderer's own copy of its material, made on first use, as in the engine.
		public Material material
		{
			get
			{
				if (mInstanceMaterial == null)
				{
					if (mSharedMaterial != null)
					{
						mInstanceMaterial = new Material(mSharedMaterial);
						mInstanceMaterial.mName = mSharedMaterial.mName + " (Instance)";
					}
					else
					{
						mInstanceMaterial = new Material();
						mInstanceMaterial.mName = "Default-Diffuse (Instance)";
					}
				}
				return mInstanceMaterial;
			}
			set
			{
				mInstanceMaterial = value;
			}
		}
	}
}
