/*
 * Holds the Yes and No callbacks, which only the constructors set; the parameterless form supplies
 * no-op actions, so the dialog can invoke them without checks.
 */
namespace ElroRia.Moonshots.Shared
{
    using System;

	public class YesNoDialogBaseModel : WidgetParameters
    {
        public YesNoDialogBaseModel(Action yesAction, Action noAction)
        {
            YesAction = yesAction;
            NoAction = noAction;
        }

        public YesNoDialogBaseModel()
        {
            YesAction = () => { };
            NoAction = () => { };
        }

		public Action YesAction { get; private set; }

		public Action NoAction { get; private set; }
	}
}
