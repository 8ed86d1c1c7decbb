// Stand-in for Unity's engine: the attributes the scripts are marked with.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal Type m_Type0, m_Type1, m_Type2;

		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) : this(requiredComponent) { m_Type1 = requiredComponent2; }
	}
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
