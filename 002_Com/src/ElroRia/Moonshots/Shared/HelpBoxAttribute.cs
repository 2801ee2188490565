using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
	/// <summary>
	/// Inspector hint: a help box with the text above the field; type names the box's kind
	/// ("Info", "Warning", "Error").
	/// </summary>
	public class HelpBoxAttribute : PropertyAttribute
	{
		public readonly string Text;
		public readonly string Type;

		public HelpBoxAttribute(string text, string type)
		{
			Text = text;
			Type = type;
		}
	}
}
