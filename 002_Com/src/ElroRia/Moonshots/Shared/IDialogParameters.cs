/*
 * Widget model carrying affirmative, secondary and negative Action callbacks for a dialog.
 */
using System;

namespace ElroRia.Moonshots.Shared
{
    public interface IDialogParameters : IWidgetModel
    {
        Action Affirmative { get; }
        Action Secondary { get; }
        Action Negative { get; }
    }
}
