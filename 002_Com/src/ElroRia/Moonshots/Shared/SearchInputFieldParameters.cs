/*
 * Parameters holding the callback that receives the search text when the send button is clicked.
 */
using System;

namespace ElroRia.Moonshots.Shared
{
    public class SearchInputFieldParameters : WidgetParameters
    {
        public Action<string> OnSearchButton;

        public SearchInputFieldParameters(Action<string> onSearchButton)
        {
            OnSearchButton = onSearchButton;
        }

        public SearchInputFieldParameters()
        {
        }
    }
}
