/*
 * Parameters holding the plain string a PlaceholderLabel shows untranslated.
 */
using System;

namespace ElroRia.Moonshots.Shared
{
    [Serializable]
    public class PlaceholderLabelParameters : WidgetParameters
    {
        public string Text;
    }
}
