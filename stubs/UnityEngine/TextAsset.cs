// Stand-in for UnityEngine.TextAsset: a text file's contents. Resources.Load makes one from a file with the public
// constructors (Unity has none): TextAsset(string text) or TextAsset(byte[] bytes), whose text is the bytes decoded
// as UTF-8 (or by their byte-order mark), without the mark.
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		string m_text;
		byte[] m_bytes;

		public TextAsset(string text)
		{
			m_text = text ?? "";
			m_bytes = Encoding.UTF8.GetBytes(m_text);
		}

		public TextAsset(byte[] bytes)
		{
			m_bytes = bytes ?? new byte[0];
			using (StreamReader reader = new StreamReader(new MemoryStream(m_bytes), Encoding.UTF8, true))
			{
				m_text = reader.ReadToEnd();
			}
		}

		public string text
		{
			get { return m_text; }
		}

		public byte[] bytes
		{
			get { return m_bytes; }
		}

		public override string ToString()
		{
			return m_text;
		}
	}
}
