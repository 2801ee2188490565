/*
 * Shows the march manager only on the world map and only while the player has at least one march,
 * and opens or closes its slide-out list in response to events. It spawns a
 * MarchManagerScreenEdgeWidget into its slot and passes it a toggle callback. After initialization
 * it keeps a typed reference to that widget, whose IsShowingList state guards the event-driven
 * open and close. Every open or close goes through MarchesManagerListToggleButtonPressed: it
 * writes ShowList into the slot parameters, pushes them to the edge widget and broadcasts a
 * ToggleMarchManagerButtonEvent. Opening a screen, an info box or the world map header, or leaving
 * the world map, forces the list closed.
 */
using PELSALIA.Millennium;
using ElroRia.Millenium.Scripts.GameState.Events;
using ElroRia.Millenium.WorldMap.Widgets.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.WorldMap.Widgets
{
    [RequireComponent(typeof(CanvasGroup))]
    public class MarchManagerWidget : Widget<WidgetParameters>
    {
        [SerializeField, SlotConstrain(typeof(MarchManagerScreenEdgeWidget))]
        protected ScreenEdgeContainerSlotContent MarchManagerScreenEdge;

        private MarchSystem _marchSystem;
        private MarchManagerScreenEdgeWidget _listWidget;
        /// <summary>
        /// Set only by GameStateActuallyChangedEvent. Before the first such event it holds the
        /// enum's default value, and UpdateVisible compares that value against WORLD_MAP.
        /// </summary>
        private GameStateEnum _activeGameState;

        protected override void Awake()
        {
            _marchSystem = Systems.Get<MarchSystem>();
            base.Awake();
        }

        protected override IPromise InitializeData()
        {
            // The edge widget's toggle button calls this same method, so button presses and
            // event-driven opens and closes share one path.
            MarchManagerScreenEdge.Parameters.ToggleButtonAction = MarchesManagerListToggleButtonPressed;
            return SpawnContentInLayout(MarchManagerScreenEdge, MarchManagerScreenEdge.Parameters);
        }

        public override void Dispose()
        {
            // Reset so that the edge widget's next InitializeData, which copies ShowList, starts
            // with the list closed.
            MarchManagerScreenEdge.Parameters.ShowList = false;
            base.Dispose();
        }

        protected override void AddListeners()
        {
            base.AddListeners();

            this.Listeners()
                .Add<MarchesUpdatedEvent>(OnMarchesUpdatedEvent)
                .Add<GameStateActuallyChangedEvent>(OnChangeGameStateEvent)
                .Add<OpenMarchManagerEvent>(OnOpenMarchManagerEvent)
                .Add<CloseMarchManagerEvent>(OnCloseMarchManagerEvent)
                .Add<OpenScreen>(OnOpenScreen)
                .Add<CloseAllAndOpenScreen>(OnCloseAllAndOpenScreen)
                .Add<HudHeaderWorldMapEvent>(OnHudHeaderWorldMapEvent)
                .Add<InfoBoxOpenedEvent>(OnInfoBoxOpenedEvent)
                .Add<InfoBoxSpawnEvent>(OnInfoBoxSpawnEvent);
        }

        protected void OnOpenMarchManagerEvent(OpenMarchManagerEvent eventdata)
        {
            OpenMarchManager();
        }

        protected void OnCloseMarchManagerEvent(CloseMarchManagerEvent eventData)
        {
            CloseMarchManager();
        }

        protected void OnOpenScreen(OpenScreen eventData)
        {
            CloseMarchManager();
        }

        protected void OnCloseAllAndOpenScreen(CloseAllAndOpenScreen eventData)
        {
            CloseMarchManager();
        }

        protected void OnHudHeaderWorldMapEvent(HudHeaderWorldMapEvent eventData)
        {
            CloseMarchManager();
        }

        protected void OnInfoBoxOpenedEvent(InfoBoxOpenedEvent eventData)
        {
            CloseMarchManager();
        }

        protected void OnInfoBoxSpawnEvent(InfoBoxSpawnEvent eventData)
        {
            CloseMarchManager();
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();
            this.Listeners().RemoveAll();
        }

        public override void OnInitialized()
        {
            // Sets the starting visibility from the current march count; the game state half of
            // the test depends on _activeGameState.
            UpdateVisible();
            // Valid only after the slot has spawned. OpenMarchManager and CloseMarchManager
            // dereference _listWidget, so they depend on this having run.
            _listWidget = MarchManagerScreenEdge.As<MarchManagerScreenEdgeWidget>();
            _listWidget.Model.ContainerObject = _listWidget.transform.parent;
            _listWidget.SetMovingObject(_listWidget.transform);
            // Snaps the list closed with no animation, whatever ShowList value the edge widget
            // read during its own initialization.
            _listWidget.SetListState(false, true);
        }

        private void MarchesManagerListToggleButtonPressed(bool value)
        {
            MarchManagerScreenEdge.Parameters.ShowList = value;
            MarchManagerScreenEdge.As<MarchManagerScreenEdgeWidget>().UpdateData(MarchManagerScreenEdge.Parameters);
            EventsManager.SendEvent(new ToggleMarchManagerButtonEvent().Set(value));
        }

        private void OpenMarchManager()
        {
            // The guard stops a repeated open request from re-sending the toggle event while the
            // list is already open; CloseMarchManager mirrors it.
            if (!_listWidget.IsShowingList())
            {
                MarchesManagerListToggleButtonPressed(true);
            }
        }

        private void CloseMarchManager()
        {
            if (_listWidget.IsShowingList())
            {
                MarchesManagerListToggleButtonPressed(false);
            }
        }

        private void OnMarchesUpdatedEvent(MarchesUpdatedEvent eventData)
        {
            if (eventData.PlayerMarchesUpdated)
            {
                UpdateVisible();
            }
        }

        private void UpdateVisible()
        {
            // Both conditions must hold. For example, two marches on a non-map screen hide the
            // widget, and zero marches on the world map hide it too.
            Visible = _marchSystem.GetPlayerMarches().Count > 0 && _activeGameState == GameStateEnum.WORLD_MAP;
        }

        private void OnChangeGameStateEvent(GameStateActuallyChangedEvent eventData)
        {
            _activeGameState = eventData.ActiveGameState;

            // The list is closed before visibility is updated, so it is not left open for the next
            // return to the world map.
            if (eventData.ActiveGameState != GameStateEnum.WORLD_MAP)
            {
                CloseMarchManager();
            }

            UpdateVisible();
        }
    }
}
