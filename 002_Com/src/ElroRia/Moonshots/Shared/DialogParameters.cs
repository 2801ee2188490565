/*
 * Holds the three callbacks a dialog's buttons trigger (affirmative, negative, secondary) plus
 * optional content and title text. The parameterless constructor fills every action with an empty
 * lambda, so they can be invoked without checks. The action-taking constructors and Set overloads
 * store exactly what is passed, including null for omitted negative and secondary actions. Set
 * returns the same instance so calls can be chained.
 */
namespace ElroRia.Moonshots.Shared
{
    using System;

    [Serializable]
    public class DialogParameters : IDialogParameters, IWidgetModel
    {
        public DialogParameters(Action affirmative, Action negative = null, Action secondary = null)
        {
            Affirmative = affirmative;
            Secondary = secondary;
            Negative = negative;
        }

        /// <summary>
        /// Chains to the action constructor first, so the actions are assigned before Content.
        /// </summary>
        public DialogParameters(string content, Action affirmative, Action negative = null, Action secondary = null)
            : this(affirmative, negative, secondary)
        {
            Content = content;
        }

        public DialogParameters(string title, string content, Action affirmative, Action negative = null, Action secondary = null)
            : this(affirmative, negative, secondary)
        {
            Content = content;
            Title = title;
        }

        public DialogParameters()
        {
            Affirmative = () => { };
            Secondary = () => { };
            Negative = () => { };
        }

        public Action Affirmative { get; set; }

        public Action Secondary { get; set; }

        public Action Negative { get; set; }

        public string Content { get; set; }

        public string Title { get; set; }

        /// <summary>
        /// Omitted negative and secondary actions become null and replace any earlier values;
        /// Content and Title are left as they were.
        /// </summary>
        public DialogParameters Set(Action affirmative, Action negative = null, Action secondary = null)
        {
            Affirmative = affirmative;
            Secondary = secondary;
            Negative = negative;

            return this;
        }

        public DialogParameters Set(string content, Action affirmative, Action negative = null, Action secondary = null)
        {
            Affirmative = affirmative;
            Secondary = secondary;
            Negative = negative;
            Content = content;

            return this;
        }
    }
}
