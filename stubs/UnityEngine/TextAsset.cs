// Stand-in for the engine's TextAsset: the text of a shipped text file.
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		string mText;

		// Stand-in only: a text asset made by the host.
		public TextAsset(string name, string text)
		{
			mName = name;
			mText = text ?? "";
		}

		public string text { get { return mText; } }

		public byte[] bytes { get { return Encoding.UTF8.GetBytes(mText); } }

		public override string ToString()
		{
			return mText;
		}
	}
}
