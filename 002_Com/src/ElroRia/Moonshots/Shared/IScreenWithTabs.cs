/*
 * Screen widget that opens a tab from a Widget prefab with optional parameters and exposes the
 * active tab.
 */
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    public interface IScreenWithTabs : IScreenWidget
    {
        void OpenTab(Widget tabPrefab, object parameters = null, bool activateSubTabIfNeeded = false);
        
        ITabWidget ActiveITab { get; }
    }
}
