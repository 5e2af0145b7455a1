// Stand-in for UnityEngine.Font: a font asset; it has no glyphs here, only the material text is drawn with.
namespace UnityEngine
{
	public class Font : Object
	{
		Material m_material;

		public Font()
		{
		}

		public Font(string name)
		{
			this.name = name;
		}

		// The font's text material (made on first use, as the asset would have had one), which TextMesh renderers share.
		public Material material
		{
			get
			{
				if (m_material == null)
				{
					m_material = new Material(Shader.Find("GUI/Text Shader"));
					m_material.name = "Font Material";
					m_material.mainTexture = new Texture2D(1, 1);
				}
				return m_material;
			}
		}
	}
}
