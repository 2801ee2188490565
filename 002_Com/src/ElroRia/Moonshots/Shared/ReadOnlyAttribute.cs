using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
	/// <summary>
	/// Inspector hint: the field is shown but cannot be edited.
	/// </summary>
	public class ReadOnlyAttribute : PropertyAttribute
	{
	}
}
