// Stand-in for Unity's engine: the attributes the scripts are marked with.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
}

namespace UnityEngine
{
	/// Not Unity's: a UI library's stand-in names its components with it; a placeholder adds them where the
	/// prefab would have held them, also beside a script of the game's own.
	[AttributeUsage(AttributeTargets.Assembly)]
	public sealed class PlaceholderPartsAttribute : Attribute
	{
		public readonly Type[] Types;
		public PlaceholderPartsAttribute(params Type[] types) { Types = types; }
	}
}
