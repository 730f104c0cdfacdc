// Stand-in for the Unity engine: the inspector and component attributes that src/ puts on its classes.
using System;

namespace UnityEngine
{
	public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		/// <summary>
		/// Only a single required type is taken here; Unity's RequireComponent also has
		/// constructors for two and three types.
		/// </summary>
		public RequireComponent(Type type) { m_Type0 = type; }
	}
	[AttributeUsage(AttributeTargets.Field)] public class PropertyAttribute : Attribute { }
	public sealed class HeaderAttribute : PropertyAttribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
	public sealed class RangeAttribute : PropertyAttribute { public readonly float min, max; public RangeAttribute(float min, float max) { this.min = min; this.max = max; } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Method)] public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
}
