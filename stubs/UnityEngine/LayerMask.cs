// Stand-in for UnityEngine.LayerMask: the table of the named layers the game looks up.
// Default (0) is Unity's own. The game's: GUI (8) is picked by the mouse (App's mask 0x0FFF7FFF takes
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
			{ "GUI", 8 },
			{ "DiaryLayer", 28 },
		};

		// -1 for a name that is not in the table.
		public static int NameToLayer(string layerName)
		{
			int layer;
			if (s_layers.TryGetValue(layerName, out layer))
			{
				return layer;
			}
			return -1;
		}
	}
}
