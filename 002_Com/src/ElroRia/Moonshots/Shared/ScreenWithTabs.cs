/*
 * A screen with a title bar, a tab bar and one visible tab. InitializeData spawns the bars and the
 * first tab together, and OnInitialized opens that tab and preloads the rest in a coroutine.
 * Opening a tab starts a loading transition. Its callback, OnTransitionComplete, either activates
 * an instance that already exists or spawns one. ActivateTab then updates the tab bar, records
 * sub-tabs under their root, deactivates the current tab, presents the new one and ends the
 * transition. _iTabs maps each tab prefab to its live instance and is shared by all of these
 * paths.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ElroRia.Moonshots.Shared {
    [Serializable]
    public class ScreenWithTabs<T> : ScreenWidget<T>, IScreenWithTabs where T : ScreenWithTabsParameters, new() {
        ///<value> A Title that might be display on the screen.</value>
        [SerializeField]
        protected string ScreenTitle = "ScreenTitle";
        [SerializeField]
        protected LocalizationKey LocKeyTitle;
        [SerializeField, Tooltip("List of all Root Tab in the Screen. A Root Tab is the first tab to display when clicking a tab button.")]
        protected List<Widget> _tabPrefabs;
        [SerializeField, Tooltip("Default Tab to display when opening the screen.  Must be a Root Tab.")]
        protected Widget _defaultTabPrefab;
        [SerializeField, SlotConstrain(typeof(ScreenTitleBarBase))]
        protected SlotContent TitleBar;
        [SerializeField, SlotConstrain(typeof(ScreenTabBar))]
        protected SlotContent TabBar;
        [SerializeField, SlotConstrain(typeof(TabWidgetBase))]
        protected SlotContent TabContent;

        /// <summary>
        /// This holds the live instance taken from _iTabs, not the prefab. PresentTab sets it and
        /// Dispose clears it.
        /// </summary>
        public ITabWidget ActiveITab { get; protected set; }
        protected Widget DefaultTab {
            get {
                // A default that is missing from the list is only logged and still returned. With
                // no default set, the list must hold at least one entry.
                if (_defaultTabPrefab != null && !_tabPrefabs.Contains(_defaultTabPrefab)) {
                    Debug.LogError("Default Tab must also be in the list of Tab Widget for this screen");
                }
                return _defaultTabPrefab != null ? _defaultTabPrefab : _tabPrefabs[0];
            }
        }

        private RectTransform _tabContentRectTransform;
        private RectTransform TabContentRectTransform {
            get {
                if (_tabContentRectTransform == null) {
                    // This is looked up once by the fixed slot name and then cached, so it must
                    // first be read after _layoutInstance exists. The loading transition covers
                    // this area.
                    _tabContentRectTransform = _layoutInstance.GetSlot(TAB_CONTAINER_NAME).GetComponent<RectTransform>();
                }
                return _tabContentRectTransform;
            }
        }

        /// <summary>
        /// Each key is a root tab prefab and its value is the sub-tab prefab last activated under
        /// it. An OpenRootTab event can use this to bring that sub-tab back.
        /// </summary>
        private Dictionary<ITabWidget, ITabWidget> _activeSubITabs = new Dictionary<ITabWidget, ITabWidget>();
        //contains only Widget that are alive at the moment! Killed tab widget are removed from this dict.
        private Dictionary<ITabWidget, ITabWidget> _iTabs = new Dictionary<ITabWidget, ITabWidget>();
        /// <summary>
        /// It is built in InitializeData in the same order as _tabPrefabs and handed to the tab
        /// bar.
        /// </summary>
        private List<ITabWidget> _iTabPrefabs;

        private const string TAB_CONTAINER_NAME = "TabContainer";

        public string TabToOpenId { get {
                // A non-empty id in the model wins; an empty or null id falls back to the default
                // tab, or to the first listed tab when no default is set.
                return string.IsNullOrEmpty(Model.TabToOpenId) ? DefaultTab.Id : Model.TabToOpenId;
            }
        }

        /// <summary>
        /// When a localization key is assigned, its Key is used as the title; otherwise the
        /// serialized string is used.
        /// </summary>
        public virtual string Title { get { return LocKeyTitle ? LocKeyTitle.Key : ScreenTitle; } }

        private WidgetLoadingTransition _widgetLoading;
        /// <summary>
        /// This holds the background loads that are still running, keyed by tab prefab, and each
        /// entry is removed when its load finishes.
        /// </summary>
        private Dictionary<ITabWidget, IPromise> _loadTabPromises = new Dictionary<ITabWidget, IPromise>();

        protected override IPromise InitializeData() {
            _iTabPrefabs = _tabPrefabs.ConvertAll((tabWidgetPrefab) => {
                return tabWidgetPrefab.GetComponent<ITabWidget>();
            });

            // The combined promise resolves only after the screen has been hidden, both bars have
            // spawned and the first tab has spawned.
            var promise = Promise.All(
                base.InitializeData(),
                SpawnContentInLayout(TitleBar, null),
                SpawnContentInLayout(TabBar, new ScreenTabBarParameters().Set(_iTabPrefabs)),
                SpawnTab(TabToOpenId, Model.TabToOpenParameters));

            return promise;
        }

        public virtual void OpenTab(Widget tabPrefab, object parameters = null, bool activateSubTabIfNeeded = false) {
            OpenTab(tabPrefab.GetComponent<ITabWidget>(), parameters, activateSubTabIfNeeded);
        }

        public virtual void OpenTab(ITabWidget tab, object parameters = null, bool activateSubTabIfNeeded = false) {
            // The ids are compared because ActiveITab is an instance while tab is a prefab, so
            // their references differ. Reopening the shown tab does nothing.
            if (ActiveITab != null && tab.Widget.Id == ActiveITab.Widget.Id)
                return;

            // Example: if root A last showed sub-tab A2, opening A with the flag set opens A2
            // instead.
            if (activateSubTabIfNeeded && _activeSubITabs.ContainsKey(tab)) {
                tab = _activeSubITabs[tab];
            }

            // All three branches start the same transition. The middle branch waits for the tab's
            // background load to finish first, so OnTransitionComplete finds the tab in _iTabs and
            // does not spawn a second instance.
            if (_iTabs.ContainsKey(tab)) {
                EventsManager.SendEvent(new StartWidgetLoadingTransitionInEvent().Set(widgetLoading => OnTransitionComplete(widgetLoading, tab, parameters), TabContentRectTransform));
            } else if (_loadTabPromises.ContainsKey(tab)) {
                _loadTabPromises[tab].Then(() => {
                    EventsManager.SendEvent(new StartWidgetLoadingTransitionInEvent().Set(widgetLoading => OnTransitionComplete(widgetLoading, tab, parameters), TabContentRectTransform));
                });
            } else {
                EventsManager.SendEvent(new StartWidgetLoadingTransitionInEvent().Set(widgetLoading => OnTransitionComplete(widgetLoading, tab, parameters), TabContentRectTransform));
            }
        }

        protected virtual void OnTransitionComplete(WidgetLoadingTransition widgetLoading, ITabWidget tab, object parameters) {
            // The transition is kept here so that ActivateTab's continuation can end the same
            // transition.
            _widgetLoading = widgetLoading;
            if (_layoutInstance != null) {// Need this guard here in case a tab is opened with a delay and the screen is closed in the meantime
                if (_iTabs.ContainsKey(tab)) {
                    ActivateTab(tab, parameters);
                } else {
                    //Spawn that tab if it has not been instantiated previously
                    var x = SpawnTab(tab.Widget, parameters);
                    // SpawnTab adds the new instance to _iTabs before this continuation runs, so
                    // PresentTab can find it. The parameters were already used as the spawn model,
                    // so ActivateTab gets none.
                    x.Then(() => {
                        ActivateTab(tab);
                    });
                }
            } else {
                // The layout is gone, but the transition started by OpenTab is still ended.
                EventsManager.SendEvent(new StartWidgetLoadingTransitionOutEvent().Set(_widgetLoading));
            }
        }


        private void OpenTab(string tabWidgetId, bool activateSubTabIfNeeded = false) {
            ITabWidget tabToOpen = null;

            // Only tabs that are already live can be found here, and if several match, the last
            // one wins.
            foreach (var iTabWidget in _iTabs) {
                if (iTabWidget.Key.Widget.Id == tabWidgetId) {
                    tabToOpen = iTabWidget.Key;
                }
            }

            OpenTab(tabToOpen, null, activateSubTabIfNeeded);
        }

        private void ActivateTab(ITabWidget iTabPrefab, object parameters = null) {
            ITabWidget rootITabPrefab = iTabPrefab.RootITabPrefab;

            // For a sub-tab, the tab bar highlights the button of its root tab.
            TabBar.As<ScreenTabBar>().ActivateTab(rootITabPrefab != null ? rootITabPrefab : iTabPrefab);

            // A sub-tab is recorded under its root. Opening a root directly forgets the recorded
            // sub-tab, so the next root open shows the root itself.
            if (rootITabPrefab != null) {
                _activeSubITabs[rootITabPrefab] = iTabPrefab;
            } else {
                _activeSubITabs.Remove(iTabPrefab);
            }

            if (ActiveITab != null)
                DeactivateCurrentTab();

            // The transition ends only after the new tab's activation promise resolves.
            PresentTab(iTabPrefab, parameters).Then(() => {
                    EventsManager.SendEvent(new StartWidgetLoadingTransitionOutEvent().Set(_widgetLoading));
                });
        }

        private void DeactivateCurrentTab() {
            ActiveITab.Deactivate();
        }

        private IPromise PresentTab(ITabWidget iTabPrefab, object parameters = null) {
            // The prefab key is swapped for its live instance, so the tab must already be in
            // _iTabs.
            ActiveITab = _iTabs[iTabPrefab];

            // When parameters are given, the tab's data is updated before it is activated;
            // otherwise it is activated with the data it already has.
            if (parameters != null) {
                return ActiveITab.UpdateData(parameters).Then(() => ActiveITab.Activate());
            }

            return ActiveITab.Activate();
        }

        public override void OnInitialized() {
            base.OnInitialized();

            TitleBar.As<ScreenTitleBarBase>().SetTitle(Title);

            // An id lookup finds only live tabs, and at this point that is the initial tab spawned
            // in InitializeData.
            OpenTab(TabToOpenId);
            StartCoroutine(LoadTabsInBackground());
        }

        /// <summary>
        /// The prefab is first fetched by id and then spawned through the Widget overload. A
        /// failure at either step rejects the returned promise.
        /// </summary>
        private IPromise<Widget> SpawnTab(string tabWidgetPrefabId, object subTabModel = null) {
            var promise = new Promise<Widget>();

            AssetProvider.GetPrefab(tabWidgetPrefabId)
                .Then((prefab) => {
                    SpawnTab(prefab.GetComponent<Widget>(), subTabModel).Then(widget=>promise.Resolve(widget), promise.Reject);
                }, promise.Reject);

            return promise;
        }

        private IPromise<Widget> SpawnTab(Widget tabWidgetPrefab, object parameters = null) {
            // Without parameters, the tab is spawned with the screen's own model.
            object model = parameters != null ? parameters : Model;
            var slot = _layoutInstance.GetSlot(TabContent);
            return AssetProvider.GetWidget(tabWidgetPrefab, model, slot.transform)
                .Then((widget) => {
                // The instance is registered under the prefab's ITabWidget, which is the key that
                // OpenTab and ActivateTab look up.
                _iTabs[tabWidgetPrefab.GetComponent<ITabWidget>()] = widget.GetComponent<ITabWidget>();
            }).Then(widget => { TabContent.Slot = slot; });
        }

        protected IEnumerator LoadTabsInBackground() {
            // The preload is deferred by one frame.
            yield return null;
            _tabPrefabs.ForEach(tabWidgetPrefab => {
                var iTabWidgetPrefab = tabWidgetPrefab.GetComponent<ITabWidget>();
                // Tabs that are already spawned are skipped, and nothing is loaded once the layout
                // is gone.
                if (!_iTabs.ContainsKey(iTabWidgetPrefab) && _layoutInstance != null) {
                    var promise = AssetProvider.GetWidget(tabWidgetPrefab, Model, _layoutInstance.GetSlot(this.TabContent).transform)
                        .Then((widget) => {
                            _iTabs[iTabWidgetPrefab] = widget.GetComponent<ITabWidget>();
                            // Once the load finishes, its promise is dropped, so later opens take
                            // the _iTabs branch.
                            _loadTabPromises.Remove(iTabWidgetPrefab);
                        });
                    _loadTabPromises.Add(iTabWidgetPrefab, promise);
                }
            });
        }

        public override void Dispose() {
            // The slot content and every live tab are disposed before the maps are cleared and
            // ActiveITab is reset. All of this happens before base.Dispose runs.
            _activeSubITabs.Clear();
            TabContent.Dispose();

            foreach (ITabWidget tab in _iTabs.Values) {
                tab.Dispose();
            }
            _iTabs.Clear();
            _iTabPrefabs.Clear();
            _loadTabPromises.Clear();
            ActiveITab = null;

            base.Dispose();
        }

        public void AddTabToPrefabs(Widget newTab) {
            // The Contains check keeps each prefab in the list only once.
            if (!_tabPrefabs.Contains(newTab)) {
                _tabPrefabs.Add(newTab);
            }
        }

        public void RemoveTabFromPrefabs(Widget newTab) {
            if (_tabPrefabs.Contains(newTab)) {
                _tabPrefabs.Remove(newTab);
            }
        }

        /// <summary>
        /// A null tab is ignored.
        /// </summary>
        public void SetTabVisibility(Widget tab, bool state) {
            if (tab == null)
                return;
            var iTab = tab.GetComponent<ITabWidget>();
            TabBar.As<ScreenTabBar>().SetTabVisibility(iTab, state);

            // A tab that has not spawned yet only changes its tab bar button.
            if (_iTabs.ContainsKey(iTab)) {
                _iTabs[iTab].SetVisibilityState(state);

                // there is a chance that multiple tabs are shown at a time, if during tab loading, we got another visibility to change. Forcibily hide.
                if (state && ActiveITab != null && ActiveITab.Widget.Id != tab.Id) {
                    _iTabs[iTab].SetVisibilityState(false);
                }
            }
        }
    }
}
