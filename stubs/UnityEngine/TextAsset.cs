// Stand-in for UnityEngine.TextAsset: a text file's contents (Resources.Load makes one from a file).
namespace UnityEngine
{
	public class TextAsset : Object
	{
		string m_text;

		internal TextAsset(string text)
		{
			m_text = text;
		}

		public string text
		{
			get { return m_text; }
		}
	}
}
