/*
 * Runs a slide-in screen-edge panel that lists prospecting finds, with a toggle button whose label
 * shows how many there are. Awake caches the world-map, march and prospecting systems.
 * InitializeData wires the toggle, builds the list parameters and spawns the toggle and an
 * initially empty list. SetListParams does the real work: it collects revealed objects from
 * ProspectingSystem, adds the revealed veins the helper finds in the scan area, sorts them with
 * the model's CompareTo and picks a prefab for each entry. Event listeners rebuild the parameters;
 * the list widget itself is refreshed only while the panel is shown. Showing and hiding slides
 * MovingObject by the container's width.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Millenium.Localization;
using ElroRia.Millenium.WorldMap;
using ElroRia.Millenium.WorldMap.Events;
using ElroRia.Millenium;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using ElroRia.Millenium.Prospecting.RevealedItemList;
using PELSALIA.Millennium;

namespace ElroRia.Millenium.Prospecting.RevealedItemList
{
    public class ProspectingScreenEdgeWidget : Widget<ScreenEdgeContainerParameters>
    {
        [SerializeField]
        [SlotConstrain(typeof(ProspectingItemEntryList))]
        protected EntryListSlotContent _itemList;

        [SerializeField]
        [SlotConstrain(typeof(BasicToggleButtonWidget))]
        protected BasicToggleButtonSlotContent RevealedItemListToggleButton;

        /// <summary>
        /// SetListParams picks one of these three prefabs for each entry.
        /// </summary>
        [SerializeField]
        protected Widget VeinEntryPrefab;
        [SerializeField]
        protected Widget UnrevealedVeinEntryPrefab;
        [SerializeField]
        protected Widget TreasureEntryPrefab;

        /// <summary>
        /// Parameters are rebuilt on every relevant event, but this flag decides whether the
        /// spawned list is actually refreshed and where the panel slides.
        /// </summary>
        private bool _showingList;
        private WidgetAnimationComponent _animComp;

        private WorldMapSystem _worldMapSystem;
        private MarchSystem _marchSystem;
        private ProspectingSystem _prospectingSystem;
        private ProspectingHelper _prospectingHelper;
        
        protected override void Awake()
        {
            // The systems are cached before base.Awake runs. The helper is taken from the
            // prospecting system, not fetched on its own.
            _worldMapSystem = Systems.Get<WorldMapSystem>();
            _marchSystem = Systems.Get<MarchSystem>();
            _prospectingSystem = Systems.Get<ProspectingSystem>();
            _prospectingHelper = _prospectingSystem.ProspectingHelper;            
            base.Awake();
        }
        
        protected override IPromise InitializeData()
        {
            // The toggle's action and the initial shown state must be set before the toggle is
            // spawned below.
            RevealedItemListToggleButton.Parameters.Action = Model.ToggleButtonAction;
            _showingList = Model.ShowList;
            _animComp = GetComponent<WidgetAnimationComponent>();
            // Builds the entries now so the toggle label already shows the count. The list itself
            // is spawned with a fresh empty parameter set.
            SetListParams();
            
            return Promise.All(SpawnContentInLayout(RevealedItemListToggleButton, RevealedItemListToggleButton.Parameters),
                SpawnContentInLayout(_itemList, GetEmptyListParameters()));
        }
        
        public override void Dispose()
        {
            // Resets the toggle's starting value so it starts off the next time it is spawned.
            RevealedItemListToggleButton.Parameters.StartingValue = false;
            base.Dispose();
        }
        
        protected override IPromise OnDataChanged()
        {
            _showingList = Model.ShowList;
            if (_showingList)
            {
                // While the panel is hidden the list widget is not refreshed, even though its
                // parameters may have changed.
                _itemList.As<ProspectingItemEntryList>().UpdateData(_itemList.Parameters);
            }

            RevealedItemListToggleButton.As<BasicToggleButtonWidget>().CurrentValue = Model.ShowList;
            SetupListAnimation();

            return base.OnDataChanged();
        }

        /// <summary>
        /// With instant set, the panel jumps straight to its target. Otherwise it animates there
        /// from where it is.
        /// </summary>
        public void SetListState(bool showing, bool instant)
        {
            _showingList = showing;
            if (instant)
            {
                _animComp.InstantMoveToTarget(GetCurrentTarget());
            }
            else
            {
                SetupListAnimation();
            }
        }

        private void SetupListAnimation()
        {
            _animComp.SetTargetAndStart(GetCurrentTarget());
        }

        /// <summary>
        /// Shown means shifted left by the container width. Example: a width of 320 gives a target
        /// x of -320, and hidden gives 0; y and z stay as they are.
        /// </summary>
        private Vector3 GetCurrentTarget()
        {
            float width = Model.ContainerObject.GetComponent<RectTransform>().sizeDelta.x;
            float x = _showingList ? -width : 0f;
            return new Vector3(x, Model.MovingObject.localPosition.y, Model.MovingObject.localPosition.z);
        }

        private EntryListParameters GetEmptyListParameters()
        {
            return new EntryListParameters
            {
                EntriesParameters = new List<object>()
            };
        }

        /// <summary>
        /// Must run after InitializeData, because that is where _animComp is assigned.
        /// </summary>
        public void SetMovingObject(Transform newObject)
        {
            Model.MovingObject = newObject;
            _animComp.ObjectToMove = Model.MovingObject;
        }

        protected override void AddListeners()
        {
            // Object updates and probe changes always rebuild the list. Region and march events
            // first check whether they touch the scan area.
            this.Listeners()
                .Add<ProspectingObjectsUpdatedEvent>(_ => UpdateList())
                .Add<ObservedRegionSegmentUpdatedEvent>(OnObservedRegionSegmentUpdatedEvent)
                .Add<MarchesUpdatedEvent>(OnMarchesUpdatedEvent)
                .Add<SelectedProbeChangedEvent>(_ => UpdateList());
        }

        protected override void RemoveListeners()
        {
            this.Listeners().RemoveAll();
        }

        private void UpdateList()
        {
            // Returns early until the list widget has been spawned.
            var itemList = _itemList.As<ProspectingItemEntryList>();
            if (itemList == null)
            {
                return;
            }

            SetListParams();

            if (_showingList)
            {
                itemList.UpdateData(_itemList.Parameters);
            }
        }

        private void OnObservedRegionSegmentUpdatedEvent(ObservedRegionSegmentUpdatedEvent eventData)
        {
            bool needsUpdate = false;
            // Stops at the first object found in the scan area.
            for (int i = 0; i < eventData.AddedOrUpdatedObjects.Count && !needsUpdate; i++)
            {
                needsUpdate = _prospectingHelper.IsInScanArea(eventData.AddedOrUpdatedObjects[i].Position);
            }

            for (int i = 0; i < eventData.RemovedObjects.Count && !needsUpdate; i++)
            {
                // Removed objects carry their position under WorldMapObjectPosition instead of
                // directly.
                needsUpdate = _prospectingHelper.IsInScanArea(eventData.RemovedObjects[i].WorldMapObjectPosition.Position);
            }

            if (needsUpdate)
            {
                UpdateList();
            }
        }

        /// <summary>
        /// True only when the march's target is an object in the scan area that has revealed vein
        /// data. A null march, target or object gives false.
        /// </summary>
        private bool IsMarchTargetingValidVein(Com.Elroria.Millennium.Protobuf.Marches.March march)
        {
            bool result = false;
            if (march != null)
            {
                WorldMapObject worldObject = null;
                WorldMapCoordinates target = _marchSystem.GetTargetPosition(march);
                if (target != null)
                {
                    worldObject = _worldMapSystem.GetObjectAt(target);
                }

                result = worldObject != null && _prospectingHelper.IsInScanArea(target)
                                                   && worldObject.RevealedVeinData != null;
            }

            return result;
        }

        private void OnMarchesUpdatedEvent(MarchesUpdatedEvent eventData)
        {
            bool needsUpdate = false;
            for (int i = 0; i < eventData.UpdatedMarches.Count && !needsUpdate; i++)
            {
                // Checks both the new and the stored old state, so a march that moves onto a vein
                // or leaves one both trigger a refresh.
                needsUpdate = IsMarchTargetingValidVein(eventData.UpdatedMarches[i].March) ||
                              IsMarchTargetingValidVein(eventData.OldMarches[eventData.UpdatedMarches[i].March.MarchData.Id]);
            }

            for (int i = 0; i < eventData.RemovedMarches.Count && !needsUpdate; i++)
            {
                // A removed march is judged by its last stored state.
                needsUpdate = IsMarchTargetingValidVein(eventData.OldMarches[eventData.RemovedMarches[i].MarchId]);
            }

            if (needsUpdate)
            {
                UpdateList();
            }
        }

        /// <summary>
        /// Rebuilds the entry list, the matching prefab list and the count on the toggle.
        /// </summary>
        private void SetListParams()
        {
            var itemPrefabs = new List<Widget>();
            var revealedObjects = new List<ProspectingItemEntryModel>();

            foreach (var currentObject in _prospectingSystem.RevealedObjects.Values)
            {
                // Keeps revealed objects with no world-map object currently at their position, and
                // skips revealed veins here because the helper adds those next.
                if (currentObject != null && currentObject.WorldMapObject != null && 
                    _worldMapSystem.GetObjectAt(currentObject.WorldMapObject.Position) == null &&
                    currentObject.ObjectType != ProspectingItemType.VeinRevealed)
                {
                    revealedObjects.Add(currentObject);
                }
            }

            // Appends in-area revealed veins to the same list, leaving out veins occupied by
            // marches.
            _prospectingHelper.GetAllRevealedVeinsInScanningArea(ProspectingHelper.RevealedVeinFilter.IgnoreVeinsOccupiedByMarches, revealedObjects);

            revealedObjects.Sort(SortEntries);

            for (int i = 0; i < revealedObjects.Count; i++)
            {
                // Prefab choice is index-aligned with the sorted entries: vein data gives the vein
                // prefab, unrevealed treasure the treasure prefab, anything else the
                // unrevealed-vein prefab.
                if (revealedObjects[i].WorldMapObject.RevealedVeinData != null)
                {
                    itemPrefabs.Add(VeinEntryPrefab);
                }
                else
                {
                    itemPrefabs.Add(revealedObjects[i].WorldMapObject.UnrevealedTreasureData != null 
                        ? TreasureEntryPrefab
                        : UnrevealedVeinEntryPrefab);
                }
            }

            var entries = revealedObjects.ConvertAll<object>(widgetModel => widgetModel);
            _itemList.Parameters.EntriesParameters = entries;
            _itemList.Parameters.EntryPrefabs = itemPrefabs;

            // The label shows the number of entries after filtering.
            RevealedItemListToggleButton.Parameters.LocalizedText = revealedObjects.Count.ToString();
            var updateComponent = RevealedItemListToggleButton.As<BasicToggleButtonWidget>();
            if (updateComponent != null)
            {
                // Carries over the toggle's current value so the update does not reset its on/off
                // state.
                RevealedItemListToggleButton.Parameters.StartingValue = updateComponent.CurrentValue;
                updateComponent.UpdateData(RevealedItemListToggleButton.Parameters);
            }
        }

        /// <summary>
        /// Adapts CompareTo to the delegate that List.Sort expects.
        /// </summary>
        private static int SortEntries(ProspectingItemEntryModel a, ProspectingItemEntryModel b)
        {
            return a.CompareTo(b);
        }
    }
}
