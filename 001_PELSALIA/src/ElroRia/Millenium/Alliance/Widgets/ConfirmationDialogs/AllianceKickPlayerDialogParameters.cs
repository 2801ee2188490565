/*
 * Parameters for the kick dialog. They add a lower label text and optional format arguments for
 * both labels, set through chainable setters that return the same instance.
 */
using System;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Alliance.Widgets.ConfirmationDialogs
{
    public class AllianceKickPlayerDialogParameters : DialogWithDynamicLabelParameters
    {
        public string LowerLabelText { get; protected set; }
        public object[] UpperTextParams { get; protected set; }
        public object[] LowerTextParams { get; protected set; }
        
        /// <summary>
        /// lowerLabelText is the only value not forwarded to the base constructor.
        /// </summary>
        public AllianceKickPlayerDialogParameters(string lowerLabelText, string labelText, string titleText, Action affirmative, Action negative = null, Action secondary = null) : base(labelText, titleText, affirmative, negative, secondary)
        {
            LowerLabelText = lowerLabelText;
            TitleText = titleText;
            LabelText = labelText;
        }
        
        /// <summary>
        /// The parameterless form fills in no-op actions and placeholder title and label text.
        /// LowerLabelText and both argument arrays stay null, and the dialog treats null arrays
        /// like empty ones.
        /// </summary>
        public AllianceKickPlayerDialogParameters()
        {
            Affirmative = delegate { };
            Secondary = delegate { };
            Negative = delegate { };
            TitleText = "Title";
            LabelText = "Label";
        }

        /// <summary>
        /// Because of params, a call with no arguments stores an empty array, which the dialog
        /// treats as unset.
        /// </summary>
        public AllianceKickPlayerDialogParameters SetUpperParameters(params object[] upperTextParams)
        {
            UpperTextParams = upperTextParams;
            return this;
        }

        public AllianceKickPlayerDialogParameters SetLowerParameters(params object[] lowerTextParams)
        {
            LowerTextParams = lowerTextParams;
            return this;
        }
    }
}
