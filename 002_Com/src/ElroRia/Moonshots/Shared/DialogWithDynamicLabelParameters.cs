/*
 * Dialog parameters that add separate title and label strings, settable only through constructors
 * or subclasses. The parameterless constructor supplies no-op actions and the placeholder texts
 * "Title" and "Label".
 */
namespace ElroRia.Moonshots.Shared
{
    using System;

    [Serializable]
    public class DialogWithDynamicLabelParameters : DialogParameters
    {
        public DialogWithDynamicLabelParameters(string labelText, string titleText, Action affirmative,
            Action negative = null, Action secondary = null)
            : base(affirmative, negative, secondary)
        {
            TitleText = titleText;
            LabelText = labelText;
        }

        public DialogWithDynamicLabelParameters()
        {
            Affirmative = () => { };
            Secondary = () => { };
            Negative = () => { };

            TitleText = "Title";
            LabelText = "Label";
        }

        public string TitleText { get; protected set; }

        public string LabelText { get; protected set; }
    }
}
