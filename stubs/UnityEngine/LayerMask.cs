// Stand-in for UnityEngine.LayerMask: layer bit masks and the table of named layers.
// Layers 0-7 are Unity's built-in ones. The game's own: GUI (8) is picked by the mouse (App's mask 0x0FFF7FFF takes
// layers 0-27 but 15) and drawn by the game camera (Screen.cs's mask 267354111, layers 0-27 but 15 and 20);
// DiaryLayer (28) is outside both, so a diary sheet moved onto it shows only in DiaryScreen's offscreen camera.
// Layers the game sets by number: 9 (hidden-object panel), 15 (main-menu window), 20 (zoom), 27 (journal snapshot).
using System.Collections.Generic;

namespace UnityEngine
{
	public struct LayerMask
	{
		static readonly Dictionary<string, int> s_layers = new Dictionary<string, int>
		{
			{ "Default", 0 },
			{ "TransparentFX", 1 },
			{ "Ignore Raycast", 2 },
			{ "Water", 4 },
			{ "GUI", 8 },
			{ "DiaryLayer", 28 },
		};

		int m_mask;

		public int value { get { return m_mask; } set { m_mask = value; } }

		public static implicit operator int(LayerMask mask)
		{
			return mask.m_mask;
		}

		public static implicit operator LayerMask(int intVal)
		{
			LayerMask mask = new LayerMask();
			mask.m_mask = intVal;
			return mask;
		}

		// -1 for a name that is not in the table.
		public static int NameToLayer(string layerName)
		{
			int layer;
			if (layerName != null && s_layers.TryGetValue(layerName, out layer))
			{
				return layer;
			}
			return -1;
		}

		public static string LayerToName(int layer)
		{
			foreach (KeyValuePair<string, int> pair in s_layers)
			{
				if (pair.Value == layer)
				{
					return pair.Key;
				}
			}
			return "";
		}
	}
}
