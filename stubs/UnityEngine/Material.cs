// Stand-in for the engine's Material: a shader with a main texture and a colour.
namespace UnityEngine
{
	public class Material : Object
	{
		public Texture mainTexture;
		public Shader shader;
		public Color color = Color.white;

		public Material(Shader shader)
		{
			this.shader = shader;
			if (shader != null)
			{
				mName = shader.name;
			}
		}

		public Material(Material source)
		{
			mName = source.mName;
			shader = source.shader;
			mainTexture = source.mainTexture;
			color = source.color;
		}

		// Stand-in only: a material made by the host.
		public Material()
		{
		}
	}
}
