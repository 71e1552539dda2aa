// Stand-in for the engine's TextMesh: a 3D text, visible when its renderer is enabled and its object active.
namespace UnityEngine
{
	public sealed class TextMesh : Component
	{
		public string text = "";

		// Stand-in only: whether the text would be drawn.
		public bool visible
		{
			get
			{
				if (mGameObject == null || mGameObject.mIsAsset || !mGameObject.mActive)
				{
					return false;
				}
				Renderer r = GetComponent<Renderer>();
				return r != null && r.enabled;
			}
		}
	}
}
