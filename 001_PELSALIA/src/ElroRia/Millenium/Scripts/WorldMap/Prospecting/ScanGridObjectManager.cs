/*
 * Shows the results of a prospecting scan on the world map while the game is in the prospecting
 * state. Each server scan update clears the old markers, starts a pooled scan line effect and
 * queues one marker per scanned tile. A marker's unrevealed prefab is placed when the growing ring
 * reaches that tile's distance. Revealing an object removes its marker, spawns a discovered
 * feedback prefab and records any revealed treasure in FoundTreasures. Leaving the prospecting
 * state clears all of this and stops listening for scan updates.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using PELSALIA.Millennium;
using ElroRia.Millenium.Balancing;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Millenium.Prospecting;
using ElroRia.Millenium.WorldMap;
using ElroRia.Millenium.WorldMap.Metadata;
using ElroRia.Millenium.WorldMap.Prospecting;
using UnityEngine;
using ElroRia.Millenium.WorldMap.Prospecting.Widgets.TreasuresDialog;
using ElroRia.Millenium.WorldMap.Widgets.InsufficientProbeDialog;
using ElroRia.Millenium.Scripts.WorldMap.Prospecting;
using ElroRia.Millenium;
using ElroRia.Moonshots.Shared;
using UnityEngine.UI;

namespace ElroRia.Millenium.Scripts.WorldMap.Prospecting
{
    public class ScanGridObjectManager: MonoBehaviour
    {
        /// <summary>
        /// Pairs a scanned object with its spawned instance. GameObject stays null until the
        /// asynchronous prefab load in PlaceScanGridObject completes, which is why every recycle
        /// path checks it.
        /// </summary>
        public class Marker
        {
            public GameObject GameObject;
            public WorldMapObject WorldMapObject;
        }

        [SerializeField]
        private AssetReference _insufficientProbesDialog;
        
        [SerializeField]
        private AssetReference _insufficientPremiumProbesDialog;
        
        [SerializeField]
        private AssetReference _consumableUseProbesScreen;
        
        [SerializeField]
        [NotNull]
        private GameObject _scanEffectPrefab;

        /// <summary>
        /// Suffix appended to the object's name id to find the prefab spawned as reveal feedback.
        /// </summary>
        [SerializeField]
        private string _discovered = "_discovered";

        [SerializeField]
        [NotNull]
        private ProspectingMetadata _prospectingMetadata;

        /// <summary>
        /// Objects removed with revealed treasure data since the last Clear; the list is emptied
        /// only by Clear.
        /// </summary>
        public readonly List<WorldMapObject> FoundTreasures = new List<WorldMapObject>();
        public ProspectingQualityColors VeinRichnessColors;
        public ProspectingQualityColors VeinQualityColors;
        public ProspectingQualityColors TreasureQualityColors;
        
        
        private WorldMapSystem _worldMapSystem;
        private ProspectingSystem _prospectingSystem;

        private readonly List<Marker> _markers = new List<Marker>();
        private ScanLineEffect _scanEffect;
        public OpenDialog _errorDialog;

        public OpenDialog _errorPremiumDialog;

        /// <summary>
        /// Registers this manager with the prospecting system and starts watching game state; scan
        /// updates are subscribed only on entering prospecting.
        /// </summary>
        public void Awake()
        {
            _worldMapSystem = Systems.Get<WorldMapSystem>();
            _prospectingSystem = Systems.Get<ProspectingSystem>();
            _prospectingSystem.SetScanGridObjectManager(this);
            
            EventsManager.AddListener<GameStateChangedEvent>(OnChangeGameStateEvent);
        }

        private void OpenConsumableUseProbesScreen()
        {
            EventsManager.SendEvent(new OpenScreen().Set(_consumableUseProbesScreen.AssetName));
        }

        /// <summary>
        /// Removing the scan listener here covers destruction while still prospecting, where the
        /// game state handler never removed it.
        /// </summary>
        private void OnDestroy()
        {
            Clear();
            EventsManager.RemoveListener<GameStateChangedEvent>(OnChangeGameStateEvent);
            EventsManager.RemoveListener<ServerScanableWorldmapObjectsUpdatedEvent>(OnServerScanableWorldmapObjectsUpdatedEvent);
        }

        private void Clear()
        {
            RecycleScanLineEffect();
            HideMarkers();
            FoundTreasures.Clear();
        }

        private bool WorldMapPositionSame(WorldMapPosition pos1, WorldMapPosition pos2)
        {
            return pos1.RegionId == pos2.RegionId && pos1.TilePosition.X == pos2.TilePosition.X &&
                   pos1.TilePosition.Y == pos2.TilePosition.Y;
        }

        public void OnChangeGameStateEvent(GameStateChangedEvent eventData)
        {
            // Any state other than prospecting tears down the scan display and unsubscribes, so
            // later server updates draw nothing.
            if (eventData.ActiveGameState != GameStateEnum.PROSPECTING)
            {
                Clear();
                EventsManager.RemoveListener<ServerScanableWorldmapObjectsUpdatedEvent>(OnServerScanableWorldmapObjectsUpdatedEvent);
            }
            else
            {
                // Both dialogs are built here, once the asset database that names them has loaded, and handed to
                // every prospectable marker, so they must exist before any scan update arrives.
                _errorPremiumDialog =
                    new OpenDialog().Set(_insufficientPremiumProbesDialog.AssetName, new DialogParameters(OpenConsumableUseProbesScreen), false);
                
                _errorDialog =
                    new OpenDialog().Set(_insufficientProbesDialog.AssetName, new DialogParameters(OpenConsumableUseProbesScreen), false);
                EventsManager.AddListener<ServerScanableWorldmapObjectsUpdatedEvent>(OnServerScanableWorldmapObjectsUpdatedEvent);
            }
        }

        public void HideMarkers()
        {
            for (int i = 0; i < _markers.Count; i++)
            {
                if (_markers[i].GameObject != null)
                {
                    _markers[i].GameObject.Recycle();
                }
            }
            _markers.Clear();
        }

        private void OnServerScanableWorldmapObjectsUpdatedEvent(ServerScanableWorldmapObjectsUpdatedEvent eventData)
        {
            var scanGridObjects = eventData.ScanableWorldMapObjects;

            // Each update replaces the previous scan: old markers are recycled, and an existing
            // effect is reset and returned to its pool before a new one starts.
            HideMarkers();

            if (_scanEffect != null)
            {
                RecycleScanLineEffect();
            }

            var instance = _scanEffectPrefab.GetPoolObject();
            _scanEffect = instance.GetComponent<ScanLineEffect>();
            // The ring grows to half the scan diameter plus 2 units; for a diameter of 10 the
            // Target is 7.
            _scanEffect.Target = (_prospectingSystem.GetScanDiameter() * 0.5f + 2f);

            _scanEffect.OnAnimationFinished = OnAnimationScannedFinished;

            float diff = _scanEffect.Target - _scanEffect.Initial;
            for (int i = 0; i < scanGridObjects.Count; i++)
            {
                var gridIndex = _worldMapSystem.GetTileIndex(scanGridObjects[i].Position);

                WorldMapObject worldmapObject = _worldMapSystem.GetObjectAt(gridIndex);
                // A tile that already holds a known object is skipped unless the server reports
                // unrevealed treasure there. Markers therefore go only to empty tiles or to hidden
                // treasure.
                if (worldmapObject != null && scanGridObjects[i].UnrevealedTreasureData == null)
                {
                    continue;
                }

                var pos = _worldMapSystem.GetGlobalPosition(scanGridObjects[i].Position);

                // Distance from the effect's position, which OnEnable sets to the player base, as
                // a fraction of diff. With Initial 1 and Target 7, diff is 6, so a tile 3 units
                // away gets 0.5 and anything 6 or more away clamps to 1.
                var delta = Mathf.Clamp01(((pos - _scanEffect.transform.position).magnitude) / diff);
                var marker = new Marker()
                {
                    WorldMapObject = scanGridObjects[i]
                };
                // The marker is recorded now, but its prefab is placed only when the eased ring
                // progress reaches delta.
                _scanEffect.AddFrameCallback(delta, () => PlaceScanGridObject(marker));
                _markers.Add(marker);
            }
        }

        /// <summary>
        /// Works only on the effect passed in: it announces the end of the scan with a null event
        /// and returns that effect to the pool.
        /// </summary>
        private static void OnAnimationScannedFinished(ScanLineEffect scanLineEffectFinished)
        {
            EventsManager.SendEvent<OnProspectingScanLineFinishedEvent>(null);
            RecycleScanLineEffect(scanLineEffectFinished);
        }
        
        /// <summary>
        /// Reset clears pending callbacks and the finish handler before recycling, so a reused
        /// instance does not fire callbacks from an earlier scan.
        /// </summary>
        private static void RecycleScanLineEffect(ScanLineEffect toRecycle)
        {
            if (toRecycle != null)
            {
                toRecycle.Reset();
            
                if (toRecycle.gameObject != null)
                {
                    toRecycle.gameObject.Recycle();
                }
            }
        }
        
        private void RecycleScanLineEffect()
        {
            RecycleScanLineEffect(_scanEffect);
            _scanEffect = null;
        }
        
        /// <summary>
        /// Called when a scanned object is revealed. Feedback is spawned first, then the first
        /// marker found on the same tile is recycled and dropped.
        /// </summary>
        public void RemoveScanGridObjectLocation(WorldMapObject scanGridObject)
        {
            SpawnFeedback(scanGridObject);
            Marker marker = _markers.Find(x => WorldMapPositionSame(x.WorldMapObject.Position, scanGridObject.Position));
            if (marker != null)
            {
                // A marker whose prefab has not loaded yet has no instance to recycle.
                if (marker.GameObject != null)
                {
                    marker.GameObject.Recycle();
                }
                _markers.Remove(marker);
            }

            if (scanGridObject.RevealedTreasureData != null)
            {
                FoundTreasures.Add(scanGridObject);
            }
        }

        private void SpawnFeedback(WorldMapObject scanGridObject)
        {
            // The world position is computed now; the prefab, named by name id plus _discovered,
            // is loaded asynchronously and placed there.
            var nameId = _worldMapSystem.GetWorldmapObjectNameId(scanGridObject.WodId);

            var pos = _worldMapSystem.GetGlobalPosition(new WorldMapCoordinates
                (scanGridObject.Position.RegionId,
                    scanGridObject.Position.TilePosition.X,
                    scanGridObject.Position.TilePosition.Y)
            );

            AssetProvider
                .GetPrefab(nameId + _discovered)
                .Then(prefab => SpawnFeedback(prefab, pos,scanGridObject));
        }

        private void SpawnFeedback(GameObject prefab, Vector3 pos, WorldMapObject worldMapObjectData)
        {
            var instance = prefab.GetPoolObject();
            instance.transform.position = pos;
            
            // Every IWorldmapObject component on the feedback instance receives the revealed
            // object.
            var worldmapObjects = instance.GetComponents<IWorldmapObject>();
            for (int i = 0; i < worldmapObjects.Length; i++)
            {
                worldmapObjects[i].WorldMapObjectData = worldMapObjectData;
            }
        }
        
        public void PlaceScanGridObject(Marker marker)
        {
            // Display data and the WOD entry are read when the ring reaches the tile, then the
            // prefab named by the entry's Name plus _unrevealed is loaded.
            UnrevealedObjectVo unrevealedObjectVo = _prospectingSystem.GetUnrevealedObjectData(marker.WorldMapObject);
            var pos = marker.WorldMapObject.Position;
            ItemWod nameId = _worldMapSystem.FindWorldMapObjectWodById(marker.WorldMapObject.WodId);
            
            AssetProvider
                .GetPrefab(nameId.Name + "_unrevealed")
                .Then(prefab =>
                {
                    var instance = prefab.GetPoolObject();
                    var poi = instance.GetComponent<ProspectableObject>();

                    // Initialize gets the tile position, not a world position, together with both
                    // dialogs and the display data read before the load.
                    poi.Initialize(pos, _errorDialog, _errorPremiumDialog, unrevealedObjectVo);

                    marker.GameObject = instance;
                });
        }

        /// <summary>
        /// Looks the WOD id up in the vein richness table and indexes the colour set by its
        /// Richness; an id missing from the table falls back to the Default colour.
        /// </summary>
        public ColorReference GetVeinRichnessColor(int wodId)
        {
            var item = GameConfig.GetItem<VeinRichnessWod>(_prospectingMetadata.VeinRichness, wodId);
            if (item != null)
            {
                return VeinRichnessColors[item.Richness].Base;
            }

            return VeinRichnessColors.Default.Base;
        }

        /// <summary>
        /// Same lookup against the vein level and quality table, indexed by Quality.
        /// </summary>
        public ColorReference GetVeinQualityColor(int wodId)
        {
            var item = GameConfig.GetItem<VeinLevelAndQualityWod>(_prospectingMetadata.VeinLevelsAndQualities, wodId);
            if (item != null)
            {
                return VeinQualityColors[item.Quality].Base;
            }

            return VeinQualityColors.Default.Base;
        }
        
        /// <summary>
        /// Same lookup against the treasure level and quality table, indexed by Quality.
        /// </summary>
        public ColorReference GetTreasureQualityColor(int wodId)
        {
            var item = GameConfig.GetItem<TreasureLevelsAndQualityWod>(_prospectingMetadata.TreasureLevelsAndQualities, wodId);
            if (item != null)
            {
                return TreasureQualityColors[item.Quality].Base;
            }

            return TreasureQualityColors.Default.Base;
        }
        
        /// <summary>
        /// Returns the live marker list, not a copy.
        /// </summary>
        public List<Marker> Markers
        {
            get
            {
                return _markers;
            }
        }
    }
}
