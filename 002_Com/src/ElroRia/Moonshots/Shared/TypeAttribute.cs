using System;
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
	/// <summary>
	/// Inspector hint for a string field that holds a type name: the type picked must derive from
	/// BaseType; names in ExcludedTypes are not offered.
	/// </summary>
	public class TypeAttribute : PropertyAttribute
	{
		public readonly Type BaseType;
		public readonly string[] ExcludedTypes;

		public TypeAttribute(Type baseType, string[] excludedTypes = null)
		{
			BaseType = baseType;
			ExcludedTypes = excludedTypes;
		}
	}
}
