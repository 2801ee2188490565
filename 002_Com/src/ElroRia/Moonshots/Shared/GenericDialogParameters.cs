/*
 * Model for GenericDialog. It holds localization keys and plain strings for the title, message and
 * each button, a preset button configuration, the three inherited actions, and format arguments.
 * Constructors take plain strings, keys or a GenericDialogData preset, and chainable setters fill
 * in the rest. Setting button texts resets the configuration to None, so the OK and Cancel keys do
 * not overwrite them.
 */
namespace ElroRia.Moonshots.Shared
{
    using System;

    [Serializable]
    public class GenericDialogParameters : DialogParameters
    {
        public LocalizationKey TitleKey; 

        public string Message;

        public LocalizationKey MessageKey;

        public LocalizationKey AffirmativeTextKey;

        public LocalizationKey NegativeTextKey;

        public LocalizationKey SecondaryTextKey;

        public string AffirmativeText;

        public string NegativeText;

        public string SecondaryText;

        public GenericDialogButtonConfig ButtonConfig;

        /// <summary>
        /// Empty by default, so GenericDialog formats only when a caller supplies arguments.
        /// </summary>
        public object[] TitleArgs = new object[0];

        public object[] MessageArgs = new object[0];

        /// <summary>
        /// Every constructor here chains to the parameterless base, so all three actions start as
        /// no-op lambdas.
        /// </summary>
        public GenericDialogParameters() { }

        public GenericDialogParameters(string title, string message = null)
        {
            Title = title;
            Message = message;
        }

        public GenericDialogParameters(LocalizationKey titleKey, LocalizationKey messageKey = null)
        {
            TitleKey = titleKey;
            MessageKey = messageKey;
        }

        public GenericDialogParameters(GenericDialogData dialogData)
        {
            TitleKey = dialogData.Title;
            MessageKey = dialogData.Message;
            ButtonConfig = dialogData.ButtonConfig;
        }

        public GenericDialogParameters SetButtonTexts(string affirmativeText, string negativeText = null, string secondaryText = null)
        {
            AffirmativeText = affirmativeText;
            NegativeText = negativeText;
            SecondaryText = secondaryText;
            ButtonConfig = GenericDialogButtonConfig.None;

            return this;
        }

        public GenericDialogParameters SetButtonTexts(LocalizationKey affirmative, LocalizationKey negative = null, LocalizationKey secondary = null)
        {
            AffirmativeTextKey = affirmative;
            NegativeTextKey = negative;
            SecondaryTextKey = secondary;
            ButtonConfig = GenericDialogButtonConfig.None;

            return this;
        }

        public GenericDialogParameters SetButtonConfig(GenericDialogButtonConfig buttonConfig)
        {
            ButtonConfig = buttonConfig;

            return this;
        }

        /// <summary>
        /// Omitted negative and secondary actions become null, replacing the no-op defaults.
        /// </summary>
        public GenericDialogParameters SetButtonActions(Action affirmative, Action negative = null, Action secondary = null)
        {
            Affirmative = affirmative;
            Secondary = secondary;
            Negative = negative;

            return this;
        }

        /// <summary>
        /// Stores the array as passed; calling with no arguments yields an empty array, which turns
        /// formatting off.
        /// </summary>
        public GenericDialogParameters SetTitleArgs(params object[] args)
        {
            TitleArgs = args;
            return this;
        }

        public GenericDialogParameters SetMessageArgs(params object[] args)
        {
            MessageArgs = args;
            return this;
        }
    }
}
