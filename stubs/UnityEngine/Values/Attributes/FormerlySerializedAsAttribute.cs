// Engine stand-in: UnityEngine.Serialization.FormerlySerializedAsAttribute (written from the project's callers).
// An older field name: data saved under that name still loads into the field.
using System;

namespace UnityEngine.Serialization
{
	[AttributeUsage(AttributeTargets.Field, Inherited = false, AllowMultiple = true)]
	public class FormerlySerializedAsAttribute : Attribute
	{
		private readonly string m_oldName;
		public FormerlySerializedAsAttribute(string oldName) => m_oldName = oldName;
		public string oldName => m_oldName;
	}
}
