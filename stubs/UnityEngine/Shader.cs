// Stand-in for the engine's Shader: known by name only; Find returns the one shader of that name.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Shader : Object
	{
		static Dictionary<string, Shader> sShaders = new Dictionary<string, Shader>();

		Shader(string name)
		{
			mName = name;
		}

		public static Shader Find(string name)
		{
			Shader s;
			if (!sShaders.TryGetValue(name, out s) || s == null)
			{
				s = new Shader(name);
				sShaders[name] = s;
			}
			return s;
		}

		internal static void Reset()
		{
			sShaders.Clear();
		}
	}
}
