/*
 * Serializable model for MultilineActionBar: an optional background, the full button list
 * including hidden entries, and a per-row limit where zero or less means the widget's serialized
 * default. Each Set overload replaces one field (the combined form replaces two) and returns the
 * same instance for chaining.
 */
namespace ElroRia.Moonshots.Shared
{
    using System;
    using System.Collections.Generic;

    [Serializable]
    public class MultilineActionBarParameters : WidgetParameters
    {
        public ImageParameters Background;

        public List<DefaultButtonParameters> Buttons;

        public int MaxButtonsPerRow;

        public MultilineActionBarParameters Set(List<DefaultButtonParameters> buttons, int maxButtonsPerRow)
        {
            Set(buttons);
            Set(maxButtonsPerRow);

            return this;
        }

        public MultilineActionBarParameters Set(List<DefaultButtonParameters> buttons)
        {
            Buttons = buttons;

            return this;
        }

        public MultilineActionBarParameters Set(int maxButtonsPerRow)
        {
            MaxButtonsPerRow = maxButtonsPerRow;

            return this;
        }

        public MultilineActionBarParameters Set(ImageParameters background)
        {
            Background = background;

            return this;
        }
    }
}
