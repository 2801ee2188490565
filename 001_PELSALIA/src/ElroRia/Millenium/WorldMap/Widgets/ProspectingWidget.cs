/*
 * Shows the prospecting screen's revealed-item list at a screen edge and watches the prospecting
 * system for vein regeneration. InitializeData hides the right floating actions, wires the edge
 * widget's toggle button to ToggleItemList and spawns the edge content, after which PostInitialize
 * sets up the spawned widget; Dispose shows the floating actions again. Closing the prospecting
 * manager, or an info box spawning or starting to close, hides the list, while opening the list
 * closes any info box. A polled update spawns the rescan content when regeneration starts and
 * sends ScanVeinsEvent when it ends.
 */
using PELSALIA.Millennium;
using ElroRia.Millenium;
using ElroRia.Millenium.Prospecting;
using ElroRia.Millenium.Prospecting.RevealedItemList;
using ElroRia.Millenium.WorldMap.Events;
using ElroRia.Millenium.WorldMap.Widgets.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.WorldMap.Widgets
{
    [RequireComponent(typeof(CanvasGroup))]
    public class ProspectingWidget : Widget<WidgetParameters>
    {
        [SerializeField]
        [SlotConstrain(typeof(ProspectingScreenEdgeWidget))]
        protected ScreenEdgeContainerSlotContent RevealedItemScreenEdge;
        [SerializeField]
        [SlotConstrain(typeof(ProspectingRescanWidget))]
        protected SlotContent ProspectingRescan;
        private ProspectingSystem _prospectingSystem;

        /// <summary>
        /// Last regeneration state seen by UpdateRegeneratingVeins; comparing against it makes the
        /// rescan spawn and the scan event happen once per change rather than on every poll.
        /// </summary>
        private bool _isRegeneratingVeins;

        protected override void Awake()
        {
            _prospectingSystem = Systems.Get<ProspectingSystem>();
            base.Awake();
        }
        protected override void AddListeners()
        {
            this.Listeners().Add<CloseProspectingManagerEvent>(_ => { ToggleItemList(false); })
                .Add<InfoBoxSpawnEvent>(_ => { ToggleItemList(false); })
                .Add<InfoBoxStartedClosingEvent>(_ => { ToggleItemList(false); });
            // The poll is registered together with the event listeners and removed with them in
            // RemoveListeners, so it runs only while the listeners are active.
            UpdatesManager.AddUpdate(UpdateRegeneratingVeins);
        }

        protected override void RemoveListeners()
        {
            this.Listeners().RemoveAll();
            UpdatesManager.RemoveUpdate(UpdateRegeneratingVeins);
        }

        protected override IPromise InitializeData()
        {
            EventsManager.SendEvent(new SetVisibleRightFloatingActionsEvent().Set(false));
            RevealedItemScreenEdge.Parameters.ToggleButtonAction = ToggleItemList;

            // Each initialization starts as not regenerating, so if regeneration is already under
            // way the next poll spawns the rescan content.
            _isRegeneratingVeins = false;
            return SpawnWidgets();
        }

        public override void Dispose()
        {
            EventsManager.SendEvent(new SetVisibleRightFloatingActionsEvent().Set(true));
            base.Dispose();
        }

        private IPromise SpawnWidgets()
        {
            return Promise.All(
                SpawnContentInLayout(RevealedItemScreenEdge, RevealedItemScreenEdge.Parameters)
            )
                .Then(PostInitialize);
        }

        private void PostInitialize()
        {
            // This runs only after the spawn promise resolves, because the edge widget instance
            // must exist before As can return it.
            var revealedItemsWidget = RevealedItemScreenEdge.As<ProspectingScreenEdgeWidget>();
            revealedItemsWidget.Model.ContainerObject = revealedItemsWidget.gameObject.transform.parent;
            revealedItemsWidget.SetMovingObject(revealedItemsWidget.transform);
            revealedItemsWidget.SetListState(false, true);
        }

        private void ToggleItemList(bool show)
        {
            if (show)
            {
                EventsManager.SendEvent(new CloseInfoBoxEvent());
            }
            RevealedItemScreenEdge.Parameters.ShowList = show;
            RevealedItemScreenEdge.As<ProspectingScreenEdgeWidget>().UpdateData(RevealedItemScreenEdge.Parameters);
        }

        private void UpdateRegeneratingVeins()
        {
            if (_prospectingSystem.IsRegeneratingVeins())
            {
                if (!_isRegeneratingVeins)
                {
                    SpawnContentInLayout(ProspectingRescan, null);
                    _isRegeneratingVeins = true;
                }
            }
            else
            {
                if (_isRegeneratingVeins)
                {
                    // Regeneration has finished since the last poll, so a new vein scan is
                    // requested with no payload.
                    EventsManager.SendEvent<ScanVeinsEvent>(null);
                    _isRegeneratingVeins = false;
                }
            }
        }
    }
}
