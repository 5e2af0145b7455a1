// Stand-in for UnityEngine.SerializeField: marks a field a scene wires; the stand-in's level loader fills such fields.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}
}
