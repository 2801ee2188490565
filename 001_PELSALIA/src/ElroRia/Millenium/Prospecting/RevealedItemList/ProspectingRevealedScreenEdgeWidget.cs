/*
 * Drives a screen-edge panel that slides the revealed prospecting list in and out and keeps its
 * entries current. SetListParams builds, filters and sorts entry models from ProspectingSystem's
 * revealed objects into the list slot's parameters. It runs on initialization and on every
 * ProspectingObjectsUpdatedEvent. Each data change toggles the panel, hides or shows the right
 * floating actions, and animates the moving object to an x offset derived from the container
 * width.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.WorldMap;
using ElroRia.Millenium.WorldMap.Events;
using PELSALIA.Millennium;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Millenium.Hud;
using ElroRia.Millenium.Hud.Events;
using System;
using System.Linq;

namespace ElroRia.Millenium.Prospecting.RevealedItemList
{
    public class ProspectingRevealedScreenEdgeWidget : Widget<ScreenEdgeContainerParameters>
    {

        [SlotConstrain(typeof(LabelWidget))]
        [UnityEngine.SerializeField]
        protected LabelSlotContent _containerLabel;

        [SlotConstrain(typeof(ProspectingRevealedItemEntryList))]
        [UnityEngine.SerializeField]
        protected EntryListSlotContent _itemList;

        // The image to show when the tab is closed
        [UnityEngine.SerializeField]
        protected Sprite _showIcon;

        // The image to show when the tab is open
        [UnityEngine.SerializeField]
        protected Sprite _hideIcon;

        private bool _showingList;
        private WidgetAnimationComponent _animComp;

        private WorldMapSystem _worldMapSystem;
        private ProspectingSystem _prospectingSystem;

        protected override void Awake()
        {
            // Both systems are cached before base.Awake, and SetListParams reads them on every
            // refresh.
            _worldMapSystem = Systems.Get<WorldMapSystem>();
            _prospectingSystem = Systems.Get<ProspectingSystem>();
            base.Awake();
        }

        protected override IPromise InitializeData()
        {
            // The panel starts hidden. _animComp is fetched here, so SetListState and
            // SetMovingObject need initialization to have run first.
            _showingList = false;
            _animComp = GetComponent<WidgetAnimationComponent>();

            // Filled before spawning so that the list slot spawns with entries, then refilled and
            // pushed through UpdateData once both slots exist.
            SetListParams();

            return Promise.All(SpawnContentInLayout(_containerLabel, _containerLabel.Parameters),
                                SpawnContentInLayout(_itemList, _itemList.Parameters)).Then(() =>
                            {
                                SetListParams();

                                _itemList.As<ProspectingRevealedItemEntryList>().UpdateData(_itemList.Parameters);
                            }
                );
        }

        protected override IPromise OnDataChanged()
        {
            // Every data change flips the panel state rather than reading a requested state;
            // SetListState sets the state explicitly instead.
            _showingList = !_showingList;

            // Right floating actions are hidden while the list is showing and shown again when it
            // closes.
            EventsManager.SendEvent(new SetVisibleRightFloatingActionsEvent().Set(!_showingList));

            SetupListAnimation();

            return base.OnDataChanged();
        }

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
        /// Example: a container 300 wide gives x = -300 when showing and 0 when hidden; y and z
        /// keep the moving object's current values.
        /// </summary>
        private Vector3 GetCurrentTarget()
        {
            float width = Model.ContainerObject.GetComponent<RectTransform>().sizeDelta.x;
            float pos = _showingList ? -width : 0;

            return new Vector3(pos, Model.MovingObject.localPosition.y, Model.MovingObject.localPosition.z);
        }

        /// <summary>
        /// Keeps Model.MovingObject and the animation target in step, so GetCurrentTarget reads the
        /// same transform that the animation moves.
        /// </summary>
        public void SetMovingObject(Transform newObject)
        {
            Model.MovingObject = newObject;
            _animComp.ObjectToMove = Model.MovingObject;
        }

        protected override void AddListeners()
        {
            EventsManager.AddListener<ProspectingObjectsUpdatedEvent>(OnProspectingObjectsUpdatedEvent);
        }

        protected override void RemoveListeners()
        {
            EventsManager.RemoveListener<ProspectingObjectsUpdatedEvent>(OnProspectingObjectsUpdatedEvent);
        }

        private void OnProspectingObjectsUpdatedEvent(ProspectingObjectsUpdatedEvent eventData)
        {
            var itemList = _itemList.As<ProspectingRevealedItemEntryList>();
            // Events that arrive before the list slot has spawned are ignored; InitializeData
            // fills the list once it exists.
            if (itemList == null)
            {
                return;
            }

            SetListParams();
            itemList.UpdateData(_itemList.Parameters);
        }

        private void SetListParams()
        {
            List<ProspectingRevealedItemEntryModel> items = new List<ProspectingRevealedItemEntryModel>();

            foreach (var currentReveal in _prospectingSystem.RevealedObjects)
            {

                WorldMapObject worldMapObject = _worldMapSystem.GetObjectAt(currentReveal.Value.WorldMapCoords);

                // A reveal is listed when no map object is found at its coordinates, or when the
                // object carries any of the four reveal data blocks.
                if (worldMapObject == null || worldMapObject.RevealedVeinData != null ||
                    worldMapObject.RevealedTreasureData != null || worldMapObject.UnrevealedVeinData != null ||
                    worldMapObject.UnrevealedTreasureData != null)
                {
                    items.Add(currentReveal.Value);
                }
            }

            // Sorted with the model's CompareTo, which puts revealed entries first.
            items.Sort(SortEntries);

            var entryParameters = items.ConvertAll(widgetModel => (object)widgetModel);
            _itemList.Parameters.EntriesParameters = entryParameters;
        }

        static int SortEntries(ProspectingRevealedItemEntryModel a, ProspectingRevealedItemEntryModel b)
        {
            return a.CompareTo(b);
        }
    }
}
