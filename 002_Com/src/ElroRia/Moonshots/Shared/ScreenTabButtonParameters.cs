/*
 * Model for a tab button, holding the tab it stands for and the callback to run on click. The
 * parameterless constructor leaves both null until they are set.
 */
using System;

namespace ElroRia.Moonshots.Shared
{
    public class ScreenTabButtonParameters : IWidgetModel
    {
        public ScreenTabButtonParameters(ITabWidget tabPrefab, Action<ITabWidget> activateTabCallback)
        {
            TabPrefab = tabPrefab;
            ActivateTabCallback = activateTabCallback;
        } 

        public ScreenTabButtonParameters()
        {
        }

        // properties
        public ITabWidget TabPrefab { get; set; }

        public Action<ITabWidget> ActivateTabCallback { get; set; }

    }
}
