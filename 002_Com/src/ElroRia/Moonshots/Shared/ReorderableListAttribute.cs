using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
	/// <summary>
	/// Inspector hint: draws the named list field as a list whose entries can be dragged, added
	/// and removed, as the flags allow.
	/// </summary>
	public class ReorderableListAttribute : PropertyAttribute
	{
		public readonly string ListFieldName;
		public readonly bool Draggable;
		public readonly bool DisplayHeader;
		public readonly bool DisplayAddButton;
		public readonly bool DisplayRemoveButton;

		public ReorderableListAttribute(string listFieldName, bool draggable, bool displayHeader, bool displayAddButton, bool displayRemoveButton)
		{
			ListFieldName = listFieldName;
			Draggable = draggable;
			DisplayHeader = displayHeader;
			DisplayAddButton = displayAddButton;
			DisplayRemoveButton = displayRemoveButton;
		}
	}
}
