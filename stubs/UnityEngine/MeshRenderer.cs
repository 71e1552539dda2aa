// Stand-in for the engine's MeshRenderer: the renderer of a mesh or a 3D text.
namespace UnityEngine
{
	public class MeshRenderer : Renderer
	{
	}
}
