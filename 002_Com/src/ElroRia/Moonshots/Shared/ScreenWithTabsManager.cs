/*
 * A ScreenManager that routes tab events to the active screen. An OpenScreenWithTabs event is sent
 * on again as an OpenScreen event with the same widget id, parameters and open id. OpenTab and
 * OpenRootTab events find IScreenWithTabs on the active screen's GameObject and call OpenTab on
 * it. The root variant passes no parameters and sets activateSubTabIfNeeded, so the sub-tab last
 * shown under that root reopens. The three listeners are added and removed right after the base
 * ones.
 */
using UnityEngine;

namespace ElroRia.Moonshots.Shared {
    /// <summary>
    /// Class used to instanciate the Screen and Pop Up Banner
    /// </summary>
    public class ScreenWithTabsManager : ScreenManager {
        // Use this for testing
        public Widget TestScreen;
        public AssetReference TabToOpen;

        public void OpenScreenWithTabs(OpenScreenWithTabs eventData) {
            EventsManager.SendEvent(new OpenScreen().Set(eventData.WidgetId, eventData.Parameters, eventData.OpenId));
        }

        protected override void OnScreenLoaded(Widget widget) {
            base.OnScreenLoaded(widget);

            // The as-cast gives null for screens without the interface, so only tabbed screens
            // reach the hook.
            IScreenWithTabs screenWithTabs = widget as IScreenWithTabs;
            if (screenWithTabs != null) {
                OnScreenWithTabsLoaded(screenWithTabs);
            }
        }

        private void OnScreenWithTabsLoaded(IScreenWithTabs screenWithTabs) {
        }

        private void OnOpenTab(OpenTab eventData) {
            ActiveScreen.GameObject.GetComponent<IScreenWithTabs>().OpenTab(eventData.TabPrefab, eventData.Parameters);
        }

        private void OnOpenRootTab(OpenRootTab eventData) {
            ActiveScreen.GameObject.GetComponent<IScreenWithTabs>().OpenTab(eventData.TabPrefab, null, true);
        }

        protected override void AddEventListeners() {
            base.AddEventListeners();
            EventsManager.AddListener<OpenScreenWithTabs>(OpenScreenWithTabs);
            EventsManager.AddListener<OpenTab>(OnOpenTab);
            EventsManager.AddListener<OpenRootTab>(OnOpenRootTab);
        }

        protected override void RemoveEventListeners() {
            base.RemoveEventListeners();
            // The same method groups are passed as in AddEventListeners, so the delegates match
            // and are removed.
            EventsManager.RemoveListener<OpenScreenWithTabs>(OpenScreenWithTabs);
            EventsManager.RemoveListener<OpenTab>(OnOpenTab);
            EventsManager.RemoveListener<OpenRootTab>(OnOpenRootTab);
        }
    }
}
