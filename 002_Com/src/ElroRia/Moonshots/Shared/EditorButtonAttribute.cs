using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
	/// <summary>
	/// Inspector hint: draws a button that calls the named method of the object.
	/// </summary>
	public class EditorButtonAttribute : PropertyAttribute
	{
		public readonly string MethodName;
		public readonly object[] Arguments;

		public EditorButtonAttribute(string methodName, object[] arguments = null)
		{
			MethodName = methodName;
			Arguments = arguments;
		}
	}
}
