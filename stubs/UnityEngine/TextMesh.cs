// Stand-in for UnityEngine.TextMesh: 3D text. It keeps the text and its settings; its renderer's bounds come from
// LocalBounds, a block sized the way Unity sizes text (a font pixel is 0.1 units times characterSize).
using System;

namespace UnityEngine
{
	public class TextMesh : Component
	{
		// The size used for fontSize 0 (the font's own size), the size of Unity's built-in Arial.
		const int DefaultFontSize = 16;

		// Average glyph width as a share of the line height, for the bounds estimate.
		const float GlyphWidth = 0.5f;

		public TextMesh()
		{
			text = "";
			characterSize = 1f;
			lineSpacing = 1f;
		}

		public string text { get; set; }
		public Font font { get; set; }
		public int fontSize { get; set; }
		public float characterSize { get; set; }
		public float lineSpacing { get; set; }
		public TextAlignment alignment { get; set; }
		public TextAnchor anchor { get; set; }

		// The text's block in local space, placed around the origin by anchor: as wide as its longest line at
		// GlyphWidth per character, as tall as its lines.
		internal Bounds LocalBounds()
		{
			string[] lines = (text ?? "").Split('\n');
			int longest = 0;
			foreach (string line in lines)
			{
				longest = Math.Max(longest, line.TrimEnd('\r').Length);
			}
			float lineHeight = (fontSize > 0 ? fontSize : DefaultFontSize) * 0.1f * characterSize;
			float height = lineHeight * (1f + (lines.Length - 1) * lineSpacing);
			float width = longest * lineHeight * GlyphWidth;

			int column = (int)anchor % 3;
			int row = (int)anchor / 3;
			float left = column == 0 ? 0f : column == 1 ? -width / 2f : -width;
			float top = row == 0 ? 0f : row == 1 ? height / 2f : height;
			return new Bounds(new Vector3(left + width / 2f, top - height / 2f, 0f), new Vector3(width, height, 0f));
		}
	}
}
