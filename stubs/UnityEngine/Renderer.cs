// Stand-in for the engine's Renderer: whether the object is drawn, and with which material.
namespace UnityEngine
{
	public class Renderer : Component
	{
		internal bool mEnabled = true;
		internal Material mInstanceMaterial;

		public bool enabled
		{
			get { return mEnabled; }
			set { mEnabled = value; }
		}

		// The renderer's own copy of its material, made on first use, as in the engine.
		public Material material
		{
			get
			{
				if (mInstanceMaterial == null)
				{
					mInstanceMaterial = new Material();
					mInstanceMaterial.mName = "Default-Diffuse (Instance)";
				}
				return mInstanceMaterial;
			}
		}
	}
}
