using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
	/// <summary>
	/// Inspector hint: the referenced asset is edited in place, inside the field.
	/// </summary>
	public class InlineEditorAttribute : PropertyAttribute
	{
	}
}
