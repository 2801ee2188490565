/*
 * Turns world-map input and widget events into opening and closing the info-box widget, and stops
 * camera following when the selection or screen changes. Stopping follow is done by sending
 * WorldMapCameraFollowEvent with a null target. Whether the info box is open is tracked from the
 * widget open and close events, matched by asset name. Game-state changes show or hide the
 * base-position button and register or unregister debug cheat commands. The last clicked tile is
 * kept statically as the target of the spawn cheat.
 */
using System;
using System.Diagnostics;
using Com.Elroria.Millennium.Protobuf.Marches;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Millenium.Inputs.World.Events;
using ElroRia.Millenium.Network;
using ElroRia.Millenium.Network.Commands.Cheats;
using ElroRia.Millenium.WorldMap;
using ElroRia.Millenium.WorldMap.Events;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;
using Opencoding.CommandHandlerSystem;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class WorldMapController : MonoBehaviour
    {                                
        [Header("Asset References")]
        [SerializeField]
        private AssetReference _infoBoxManager;
        
        [SerializeField]
        private AssetReference _playerBasePositionButton;
        
        private WorldMapSystem _worldMapSystem;
        /// <summary>
        /// A single OpenWidget instance, reset through Set, is reused for every info-box open.
        /// </summary>
        private OpenWidget _openWidget = new OpenWidget();

        private bool _infoBoxOpen;
        private GameStateEnum _activeGameState;

        /// <summary>
        /// Last pressed object and tile, used to tell a press on a new spot from a repeated press.
        /// </summary>
        private Transform _previousHit;
        private WorldMapCoordinates _previousHitCoordinates;

        private WorldMapObject _openedWorldMapObject;

        /// <summary>
        /// Static, so every controller instance shares the tile that the spawn cheat uses.
        /// </summary>
        private static WorldMapPosition SelectedTileForCheats { get; set;}

        /// <summary>
        /// Calls to AddCheats are compiled in only when one of these symbols is defined.
        /// </summary>
        [Conditional("UNITY_EDITOR")]
        [Conditional("DEVELOPMENT_BUILD")]
        [Conditional("DEBUG")]
        [Conditional("FORCE_DEBUG_TOOLS")]
        private void AddCheats()
        {            
            // Two ints, then the two string options; each string falls back to its default when
            // omitted.
            CommandHandlers.RegisterCommandHandler<int, int, string[]>(SpawnMercenaryBase, "SpawnMercenaryBase", "Spawn mercenary base in selected tile", new ParamInfo[]
            {
                new ParamInfo()
                {
                    Type = typeof(string), IsOptional = true, Name = "Type", DefaultValue = "mercbase", AutoCompleteOptions = new string[] { "mercbase", "merccamp" }
                },
                new ParamInfo()
                {
                    Type = typeof(string), IsOptional = true, Name = "State", DefaultValue = "REGULAR", AutoCompleteOptions = new string[] { "REGULAR", "DAMAGED", "DESTROYED" }
                }
            });
            
            CommandHandlers.RegisterCommandHandler(ClearMercenaryBase, "ClearMercenaryBase", "Clear manually spawned mercenary base");
        }

        private void RemoveCheats()
        {
            CommandHandlers.UnregisterCommandHandler("SpawnMercenaryBase");
            CommandHandlers.UnregisterCommandHandler("ClearMercenaryBase");
        }

        private static void ClearMercenaryBase()
        {
            var coreNetworkSystem = Systems.Get<CoreNetworkSystem>();
            coreNetworkSystem.SendCommand(new MercenaryBaseSingleCleanupCheatCommand());
        }

        private static void SpawnMercenaryBase(int level, int timeout, params object[] args)
        {
            // Positions 0 and 1 are the Type and State options, in the order they are registered.
            var type = args[0].ToString();
            var state = args[1].ToString();

            // Enum.Parse throws for a name that is not a BaseState member.
            var enumState = (BaseState)Enum.Parse(typeof(BaseState), state);
            var coreNetworkSystem = Systems.Get<CoreNetworkSystem>();
            coreNetworkSystem.SendCommand(new MercenaryBaseSingleSpawnCheatCommand(SelectedTileForCheats, level, timeout, enumState, type));
        }

        private void Awake()
        {            
            _worldMapSystem = Systems.Get<WorldMapSystem>();            
            
            this.Listeners().Add<WorldMapTileClickedEvent>(OnWorldMapTileClickedEvent)
                            .Add<CloseWidget>(OnCloseWidget)
                            .Add<OpenWidget>(OnOpenWidget)
                            .Add<GameStateChangedEvent>(OnChangeGameStateEvent)
                            .Add<ToggleMarchManagerButtonEvent>(OnToggleMarchManagerButtonEvent)
                            .Add<ChangeWorldMapPositionEvent>(_ => StopCameraAndCloseWidget())
                            .Add<WorldInputPointerDownEvent>(OnWorldInputPointerDownEvent)
                            .Add<BeforeScreenActivateEvent>(_ => CloseWidget())
                            .Add<MarchClickedEvent>(OnMarchClickedEvent)
                            .Add<WorldMapObjectClickedEvent>(OnWorldMapObjectClickedEvent);
            
        }

        private void OnToggleMarchManagerButtonEvent(ToggleMarchManagerButtonEvent eventData)
        {
            if (eventData.IsOpen)
            {
                StopCameraAndCloseWidget();
            }
        }

        private void OnDestroy()
        {            
            this.Listeners().RemoveAll();
        }

        private void OnChangeGameStateEvent(GameStateChangedEvent eventData)
        {
            // Follow stops and the widget closes only on a real state change, not on a repeated
            // one.
            if (eventData.ActiveGameState != _activeGameState)
            {
                StopCameraAndCloseWidget();
            }

            _activeGameState = eventData.ActiveGameState;            
            if (eventData.ActiveGameState == GameStateEnum.WORLD_MAP)
            {      
                AddCheats();
                // The base-position button is opened on the world map except while first-time
                // experience is on.
                if (!Systems.Get<MillenniumNetworkSystem>().FirstTimeExperienceEnabled)
                {
                    EventsManager.SendEvent(new OpenWidget().Set(_playerBasePositionButton.AssetName, null));
                }
            }
            else
            {
                EventsManager.SendEvent(new CloseWidget().Set(_playerBasePositionButton.AssetName));
                RemoveCheats();
            }
        }

        private void OnCloseWidget(CloseWidget eventData)
        {            
            if(eventData.WidgetId == _infoBoxManager.AssetName)
            {
                _infoBoxOpen = false;
            }
        }

        private void OnOpenWidget(OpenWidget eventData)
        {
            if(eventData.WidgetId == _infoBoxManager.AssetName)
            {                
                _infoBoxOpen = true;
            }
        }

        private void StopCameraAndCloseWidget()
        {
            EventsManager.SendEvent(new WorldMapCameraFollowEvent().Set(null));
            CloseWidget();
        }

        private void CloseWidget()
        {
            EventsManager.SendEvent(new CloseWidget().Set(_infoBoxManager.AssetName));
        }

        private void OnWorldInputPointerDownEvent(WorldInputPointerDownEvent eventData)
        {
            WorldMapCoordinates coordinates = _worldMapSystem.GetCoordinatesFromGlobalPosition(eventData.Hit.point.x, eventData.Hit.point.z);
            // A press on another tile or another object stops following and closes the box;
            // pressing the same spot again leaves both.
            if(coordinates != _previousHitCoordinates || eventData.Hit.transform != _previousHit)
            {
                StopCameraAndCloseWidget();
            }

            _previousHit = eventData.Hit.transform;
            _previousHitCoordinates = coordinates;
        }

        private void OnWorldMapTileClickedEvent(WorldMapTileClickedEvent eventData)
        {
            // Every tile click becomes the target for the spawn cheat, even when it only closes
            // the box.
            SelectedTileForCheats = eventData.Coordinates;
            
            // Clicks toggle the box: with it open, the click closes it, and with it closed, the
            // click opens it for this tile.
            if (_infoBoxOpen)
            {  
                StopCameraAndCloseWidget();
            }
            else
            {
                InfoBoxParameters parameters = new InfoBoxParameters().Set(eventData.WorldMapObject, eventData.WorldMapObjectType, eventData.Coordinates);
                EventsManager.SendEvent(_openWidget.Set(_infoBoxManager.AssetName, parameters));
            }
        }

        private void OnWorldMapObjectClickedEvent(WorldMapObjectClickedEvent eventData)
        {
            // Reopens unless the box is already open for the same object Id. Example: A opens it,
            // A again does nothing, and B reopens it with B.
            if (!_infoBoxOpen || _openedWorldMapObject == null || _openedWorldMapObject.Id != eventData.WorldMapObject.Id)
            {
                _openedWorldMapObject = eventData.WorldMapObject;
                InfoBoxParameters parameters = new InfoBoxParameters().Set(eventData.WorldMapObject, eventData.WorldMapObjectType, eventData.Coordinates);
                EventsManager.SendEvent(_openWidget.Set(_infoBoxManager.AssetName, parameters));
            }
        }

        private void OnMarchClickedEvent(MarchClickedEvent eventData)
        {
            MarchSystem marchSystem = Systems.Get<MarchSystem>();
            March march = marchSystem.GetMarch(eventData.Id);
            // A march id that MarchSystem no longer knows opens nothing.
            if(march != null)
            {
                InfoBoxParameters parameters = new InfoBoxParameters().Set(march, marchSystem.GetMarchPosition(march));
                EventsManager.SendEvent(_openWidget.Set(_infoBoxManager.AssetName, parameters));
            }
        }
    }    
}
