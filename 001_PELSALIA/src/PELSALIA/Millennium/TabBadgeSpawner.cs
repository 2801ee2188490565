using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// TabBadgeSpawner is used when the task is to show a badge on a TabButton instead of the direct parent of the current widget
    /// </summary>
    public class TabBadgeSpawner : BadgeSpawner
    {
        /// <summary>
        /// Attaches to the tab button whose name equals the slot key; a missing tab bar or button
        /// yields null and no badge.
        /// </summary>
        protected override Transform GetTransformToAttach(int id = -1)
        {
            var screenTabBars = WidgetOwner.GetComponentInChildren<ScreenTabBar>();
            if (screenTabBars != null)
            {
                var screen = screenTabBars.GetScreenTabButtonByName(BadgeWidget.Parameters.WidgetInSlotWithThisKey.Key);
                if (screen != null)
                {
                    return screen.transform;
                }
            }

            return null;
        }
        
    }
}
