// Stand-in for UnityEngine.HideInInspector: an editor-only marker on fields; it has no effect here.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}
}
