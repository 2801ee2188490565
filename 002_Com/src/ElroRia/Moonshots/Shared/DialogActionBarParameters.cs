/*
 * Serializable data for a dialog action bar: an optional background image plus affirmative,
 * secondary and negative button parameters.
 */
using System;

namespace ElroRia.Moonshots.Shared
{
    [Serializable]
    public class DialogActionBarParameters : WidgetParameters
    {
        public ImageParameters Background;

        public DefaultButtonParameters Affirmative;

        public DefaultButtonParameters Secondary;

        public DefaultButtonParameters Negative;

        /// <summary>
        /// Secondary and negative left at null are treated as hidden by
        /// DialogActionBar.ShouldBeVisible.
        /// </summary>
        public DialogActionBarParameters(DefaultButtonParameters affirmative, DefaultButtonParameters secondary = null, DefaultButtonParameters negative = null)
        {
            Affirmative = affirmative;
            Secondary = secondary;
            Negative = negative;
        }

        /// <summary>
        /// Fills all three buttons with fresh DefaultButtonParameters instead of null. Background
        /// is left at its field default.
        /// </summary>
        public DialogActionBarParameters()
        {
            Affirmative = new DefaultButtonParameters();
            Secondary = new DefaultButtonParameters();
            Negative = new DefaultButtonParameters();
        }
    }
}
