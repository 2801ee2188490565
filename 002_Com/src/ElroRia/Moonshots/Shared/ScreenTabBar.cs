/*
 * Shows one button per tab in Model.TabPrefabs and keeps one of them highlighted. InitializeData
 * spawns the buttons one after another into the TabButtons slot, so _tabWidgets holds them in the
 * same order as Model.TabPrefabs; RefreshTabTitles and SetTabTitles rely on that order by index. A
 * button click sends OpenRootTab, while ActivateTab, called from outside, moves the highlight to
 * the button for a tab or for its root tab.
 */
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    public class ScreenTabBar : Widget<ScreenTabBarParameters>
    {

        #region methods

        [SerializeField, SlotConstrain(typeof(ScreenTabButton))]
        protected SlotContent TabButtons = null;

        protected List<ScreenTabButton> _tabWidgets = new List<ScreenTabButton>();
        /// <summary>
        /// Button currently drawn in its active style. It is null until ActivateTab finds a match,
        /// and again after Dispose.
        /// </summary>
        private ScreenTabButton _activeScreenTabButton;

        public void ActivateTab(ITabWidget tabPrefab)
        {
            // The previous button is reset even when the new tab has no button, which leaves no
            // button highlighted.
            if(_activeScreenTabButton != null)
            {
                _activeScreenTabButton.Active = false;
            }

            _activeScreenTabButton = GetTab(tabPrefab);
            if(_activeScreenTabButton)
            {
                _activeScreenTabButton.Active = true;
            }
        }

        private ScreenTabButton GetTab(ITabWidget tabPrefab)
        {
            // A sub-tab with RootITabPrefab set maps to its root's button, so opening a nested tab
            // highlights the top-level button. Returns null when nothing matches.
            return _tabWidgets.Find(tabWidget => tabWidget.TabPrefab == (tabPrefab.RootITabPrefab ?? tabPrefab));
        }

        protected override IPromise InitializeData()
        {
            Func<IPromise>[] tabSpawnerFunctions = new Func<IPromise>[Model.TabPrefabs.Count];
            Slot slot = _layoutInstance.GetSlot(TabButtons.SlotId);

            for(int i = 0; i < Model.TabPrefabs.Count; i++)
            {
                var tabPrefab = Model.TabPrefabs[i];
                // Each closure captures its own tabPrefab, declared inside the loop, so every
                // deferred spawn builds the button for its own tab.
                tabSpawnerFunctions[i] = () =>
                {
                    return AssetProvider.GetWidget(TabButtons.Content, new ScreenTabButtonParameters(tabPrefab, OnTabActivate), slot.transform)
                        .Then((widget) => {
                            _tabWidgets.Add(widget as ScreenTabButton);
                        })
                        .Then((widget) =>
                        {
                            TabButtons.Slot = slot;
                        });
                };
            }

            // With one or two tabs the buttons are not stretched across the bar, and Dispose sets
            // the flag back to true for the same counts. Example: 2 tabs turn the flag off, while
            // 3 leave it untouched.
            if (Model.TabPrefabs.Count <= 2)
            {
                slot.GetComponent<HorizontalLayoutGroup>().childForceExpandWidth = false;
            }

            return Promise.Sequence(tabSpawnerFunctions);
        }

        /// <summary>
        /// Click callback given to every button. It passes the tab's Widget to OpenRootTab and does
        /// not change the highlight itself.
        /// </summary>
        private void OnTabActivate(ITabWidget tabWidget)
        {
            EventsManager.SendEvent(new OpenRootTab().Set(tabWidget.Widget));
        }

        public override void Dispose()
        {
            Slot slot = _layoutInstance.GetSlot(TabButtons.SlotId);

            if (Model.TabPrefabs.Count <= 2)
            {
                slot.GetComponent<HorizontalLayoutGroup>().childForceExpandWidth = true;
            }

            // Releases the slot content before the spawned buttons are disposed and the list is
            // cleared.
            TabButtons.Dispose();

            _tabWidgets.ForEach(tabWidget => tabWidget.Dispose());
            _tabWidgets.Clear();

            _activeScreenTabButton = null;

            base.Dispose();
        }

        public void SetTabVisibility(ITabWidget tabPrefab, bool state)
        {
            var tab = GetTab(tabPrefab);
            // The tab, or its root, must have a button in this bar; otherwise GetTab returns null
            // and this line throws.
            tab.Visible = state;
        }

        public ScreenTabButton GetScreenTabButtonByName(string tabName)
        {
            for(int i = 0; i < _tabWidgets.Count; i++)
            {
                // Matches on the tab prefab's Title and returns the first button found, or null.
                if(_tabWidgets[i].Model.TabPrefab.Title == tabName)
                {
                    return _tabWidgets[i];
                }
            }

            return null;
        }

        protected void RefreshTabTitles()
        {
            for (int i = 0; i < Model.TabPrefabs.Count; i++)
            {
                // Rebuilds each button's parameters by index, which reapplies its title from the
                // prefab and its click callback.
                _tabWidgets[i].ApplyParameters(new ScreenTabButtonParameters(Model.TabPrefabs[i], OnTabActivate));
            }
        }

        public void SetTabTitles(List<LocalizationKey> titles)
        {
            // Titles are applied only when the counts match; otherwise nothing changes and a
            // message is logged. Example: three tabs given two titles only produce the log.
            if(titles.Count == Model.TabPrefabs.Count)
            {
                for(int i = 0; i < Model.TabPrefabs.Count; i++)
                {
                    _tabWidgets[i].SetTitle(titles[i]);
                }
            }
            else
            {
                Debug.Log("Titles list and TabPrefab list must be the same size");
            }
        }

        #endregion methods

    }
}
