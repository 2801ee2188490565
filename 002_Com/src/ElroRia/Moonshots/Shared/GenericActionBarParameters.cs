/*
 * Serializable action-bar model holding an optional background image and the button list. Its
 * chainable setters each replace one field and return the same instance.
 */
namespace ElroRia.Moonshots.Shared
{
    using System;
    using System.Collections.Generic;

    [Serializable]
    public class GenericActionBarParameters : WidgetParameters
    {
        public ImageParameters Background;

        public List<DefaultButtonParameters> Buttons;

        public GenericActionBarParameters Set(List<DefaultButtonParameters> buttons)
        {
            Buttons = buttons;

            return this;
        }

        public GenericActionBarParameters Set(ImageParameters background)
        {
            Background = background;

            return this;
        }
    }
}
