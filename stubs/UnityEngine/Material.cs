// Stand-in for the engine's Material: a shader with a main texture and a colour.
namespace UnityEngine
{
	public class Material : Object
	{
		public Texture mainTexture;
		public Shader shader;
		public Color color = Color.white;

		// Stand-in only: a material made by the host.
		public Material()
		{
		}
	}
}
