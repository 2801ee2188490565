/*
 * Makes a region's mesh clickable on the world map. The click's hit point becomes tile
 * coordinates, the tile's object and type are looked up, and a tile-clicked event is sent. Clicks
 * count only while the game state is the world map; that state comes from the game state event
 * subscribed in Awake and removed in OnDestroy.
 */
using PELSALIA.Millennium;
using ElroRia.Millenium.Inputs.World;
using ElroRia.Millenium.Prospecting;
using ElroRia.Millenium.WorldMap.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.WorldMap.View
{
    /// <summary>
    /// Represents a section of a region in the world map.
    /// </summary>
    [RequireComponent(typeof(MeshRenderer), typeof(MeshFilter), typeof(MeshCollider))]
    public class RegionSection : MonoBehaviour, IWorldObjectClickable
    {
        /// <summary>
        /// False until the first game state event arrives, so the section is not clickable before
        /// then.
        /// </summary>
        private bool _isClickable;

        private WorldMapSystem _worldMapSystem;

        /// <summary>
        /// One event instance is reused for every click and filled through Set before each send.
        /// </summary>
        private readonly WorldMapTileClickedEvent _worldMapTileClickedEventData = new WorldMapTileClickedEvent();
    
        public bool IsClickable => _isClickable;

        public int Priority => 0;

        public long Id => 0;

        public bool BlocksRaycasts => true;

        public void Awake()
        {
            _worldMapSystem = Systems.Get<WorldMapSystem>();
            EventsManager.AddListener<GameStateChangedEvent>(OnChangeGameStateEvent);
        }

        public void OnDestroy()
        {
            EventsManager.RemoveListener<GameStateChangedEvent>(OnChangeGameStateEvent);
        }
    
        private void OnChangeGameStateEvent(GameStateChangedEvent eventData)
        {
            _isClickable = eventData.ActiveGameState == GameStateEnum.WORLD_MAP;
        }

        /// <summary>
        /// Handles the event when the world object is clicked.
        /// </summary>
        /// <param name="eventData">The event data associated with the click event.</param>
        public void OnWorldObjectClicked(InputEvent eventData)
        {
            // Only the hit point's x and z are used, so the height of the hit is ignored.
            WorldMapCoordinates worldMapCoordinates = _worldMapSystem.GetCoordinatesFromGlobalPosition(eventData.HitInfo.point.x, eventData.HitInfo.point.z);
        
            var worldMapObject = _worldMapSystem.GetWorldMapObjectByWorldMapCoordinates(worldMapCoordinates);
            var worldMapObjectType = _worldMapSystem.GetTileTypeAt(worldMapCoordinates);
        
            EventsManager.SendEvent(_worldMapTileClickedEventData.Set(worldMapCoordinates, worldMapObjectType, worldMapObject)); 
        }
    }
}
