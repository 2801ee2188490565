/*
 * Holds the rename widget's starting text, title, error text and the callback invoked on each
 * input change.
 */
using System;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Commons.Widgets.StringRename
{
	public class StringRenameContentParameters : WidgetParameters
	{
		public Action<string> OnInputChanged;

		public string InitialInputString;

		public string ErrorMessage;

		public string Title;
	}
}
