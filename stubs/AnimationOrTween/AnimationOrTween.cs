// Placeholder for the AnimationOrTween namespace of the NGUI add-on. The game only imports it (`using AnimationOrTween;`
// in Scene_109_zoom_table.cs, Scene_110_antenna.cs, Scene_111_snowmobile.cs) and uses nothing from it; a using
// directive resolves only to a namespace holding a public type of the referenced assembly, hence this empty public
// class. There is deliberately no Direction type here: the game has its own global Direction enum.
namespace AnimationOrTween
{
	public static class AnimationOrTweenPlaceholder
	{
	}
}
