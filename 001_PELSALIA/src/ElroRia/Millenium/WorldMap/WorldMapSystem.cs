using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Millenium.Scripts.WorldMap.Effects;
using ElroRia.Millenium.Scripts.WorldMap.Events;
using ElroRia.Millenium.Scripts.WorldMap.Materials;
using ElroRia.Millenium.WorldMap.Data;
using ElroRia.Millenium.WorldMap.Events;
using ElroRia.Millennium.Stats;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;
using PELSALIA.Millennium;
using UnityEngine;

namespace ElroRia.Millenium.WorldMap
{
	/// <summary>
	/// The client's copy of the world map: the objects the server reported, keyed by tile, the
	/// player's base and the camera position, and the conversions between region tiles and
	/// global positions. Regions lie side by side in a RegionsX by RegionsY grid; a tile (x, y)
	/// of region r sits at global x = column * width + x and global z = (row + 1) * height - y.
	/// </summary>
	public class WorldMapSystem : MonoBehaviour, ISystem
	{
		[SerializeField] private WorldMapData _worldMapData;
		[SerializeField] private WorldmapObjectsMetaData _worldmapObjectsMetaData;
		[SerializeField] private PELSALIA.Millennium.WorldMapBookmarksController _bookmarksController;
		/// <summary>Tiles asked for around the camera, in each direction.</summary>
		[SerializeField] private Vector2 _querySize = new Vector2(30, 30);
		/// <summary>Region shown before the player's base is known.</summary>
		[SerializeField] private int _defaultRegionId;

		private readonly Dictionary<long, int> _tileIndexById = new Dictionary<long, int>();
		private Dictionary<int, ItemWod> _wodsById;

		public WorldMapData WorldMapData => _worldMapData;
		public ColorTileIds ColorTileIds => _worldMapData.ColorTileIds;
		public PELSALIA.Millennium.WorldMapBookmarksController BookmarksController => _bookmarksController;

		public WorldMapHelper WorldMapHelper { get; private set; }
		public TeleportManager TeleportManager { get; private set; }
		public WorldMapInfoBoxHelper WorldMapInfoBoxHelper { get; private set; }
		public WorldMapEffectsManager EffectsManager { get; set; }
		public WorldMapDisplayManager DisplayManager { get; set; }

		/// <summary>Known objects keyed by global tile index.</summary>
		public Dictionary<int, WorldMapObjectModel> WorldMapObjects { get; } = new Dictionary<int, WorldMapObjectModel>();
		/// <summary>The player's own bases by object id, filled from the base position query.</summary>
		public Dictionary<long, WorldMapObject> OwnPlayerBasesDictionary { get; } = new Dictionary<long, WorldMapObject>();

		private WorldMapCoordinates _playerBasePosition;

		/// <summary>The map's place (CurrentCoordinates) follows the base while it is over the base, as the camera that starts
		/// there does (and tells it moved).</summary>
		public WorldMapCoordinates PlayerBasePosition
		{
			get { return _playerBasePosition; }
			set
			{
				if (CurrentCoordinates == null || CurrentCoordinates == _playerBasePosition)
				{
					CurrentCoordinates = value;
					EventsManager.SendEvent<WorldMapCameraMovedEvent>(null);
				}

				_playerBasePosition = value;
			}
		}

		public WorldMapCoordinates CurrentCoordinates { get; set; }
		public Vector3 CurrentGlobalPosition { get; set; }
		public Rect VisibleRegion { get; set; }
		public Rect VisibleRegionGlobal { get; set; }

		public Vector3 PlayerBaseGlobalPosition => GetGlobalPosition(PlayerBasePosition);
		public int RegionsX => _worldMapData.RegionsX;
		public int RegionsY => _worldMapData.RegionsY;
		public int RegionWidth => _worldMapData.RegionConfiguration.WidthInTiles;
		public int RegionHeight => _worldMapData.RegionConfiguration.HeightInTiles;

		/// <summary>
		/// The map opens once the player's base has a position on it.
		/// </summary>
		public bool IsPlayerAbleToAccessWorldmap => OwnPlayerBasesDictionary.Count > 0;

		public void AwakeSystem()
		{
			PlayerBasePosition = new WorldMapCoordinates(_defaultRegionId, RegionWidth / 2, RegionHeight / 2);
			CurrentCoordinates = PlayerBasePosition;
			CurrentGlobalPosition = GetGlobalPosition(PlayerBasePosition);
			EventsManager.AddListener<ServerRegionSegmentUpdatedEvent>(OnServerRegionSegmentUpdatedEvent);
			EventsManager.AddListener<ServerTeleportedPlayerBaseEvent>(OnServerTeleportedPlayerBaseEvent);
			EventsManager.AddListener<LoginSuccessEvent>(OnLoginSuccessEvent);
		}

		public void PostAwakeSystem()
		{
		}

		private void OnDestroy()
		{
			EventsManager.RemoveListener<ServerRegionSegmentUpdatedEvent>(OnServerRegionSegmentUpdatedEvent);
			EventsManager.RemoveListener<ServerTeleportedPlayerBaseEvent>(OnServerTeleportedPlayerBaseEvent);
			EventsManager.RemoveListener<LoginSuccessEvent>(OnLoginSuccessEvent);
		}

		/// <summary>
		/// Each login asks where the player's base stands.
		/// </summary>
		private void OnLoginSuccessEvent(LoginSuccessEvent eventData)
		{
			EventsManager.SendEvent(new PlayerBasePositionEvent());
		}

		/// <summary>
		/// The teleported base is the player's base at its new tile; the map and its listeners
		/// follow.
		/// </summary>
		private void OnServerTeleportedPlayerBaseEvent(ServerTeleportedPlayerBaseEvent eventData)
		{
			WorldMapObject teleportedBase = eventData.TeleportedBase;
			OwnPlayerBasesDictionary[teleportedBase.Id] = teleportedBase;
			PlayerBasePosition = (WorldMapCoordinates)teleportedBase.Position;
			StoreObject(teleportedBase);
			EventsManager.SendEvent(new UpdatePlayerBasePositionEvent().Set(PlayerBasePosition, eventData.TeleportInformation, eventData.ShouldFocusCameraOnTarget));
		}

		public void SetHelper(WorldMapHelper helper)
		{
			WorldMapHelper = helper;
		}

		public void SetHelper(TeleportManager helper)
		{
			TeleportManager = helper;
		}

		public void SetHelper(WorldMapInfoBoxHelper helper)
		{
			WorldMapInfoBoxHelper = helper;
		}

		#region Objects

		/// <summary>
		/// Asks the server for the segment of the region around the given tile.
		/// </summary>
		public void WorldmapObjectsRequest(WorldMapCoordinates coordinates)
		{
			float xMin = Mathf.Max(0, coordinates.X - _querySize.x);
			float yMin = Mathf.Max(0, coordinates.Y - _querySize.y);
			float xMax = Mathf.Min(RegionWidth - 1, coordinates.X + _querySize.x);
			float yMax = Mathf.Min(RegionHeight - 1, coordinates.Y + _querySize.y);
			EventsManager.SendEvent(new RegionSegmentQueryEvent().Set(coordinates.RegionId, Rect.MinMaxRect(xMin, yMin, xMax, yMax)));
		}

		/// <summary>
		/// The reply holds every object of the segment: known objects inside it that the reply
		/// lacks are gone.
		/// </summary>
		private void OnServerRegionSegmentUpdatedEvent(ServerRegionSegmentUpdatedEvent eventData)
		{
			Rect bounds = eventData.BoundsRect;
			var received = new HashSet<long>();
			for (int i = 0; i < eventData.WorldMapObjects.Count; i++)
			{
				received.Add(eventData.WorldMapObjects[i].Id);
			}

			var removed = new List<WorldMapObject>();
			foreach (var model in new List<WorldMapObjectModel>(WorldMapObjects.Values))
			{
				WorldMapPosition position = model.WorldMapObject.Position;
				if (position.RegionId == eventData.RegionId && !received.Contains(model.WorldMapObject.Id)
					&& position.TilePosition.X >= (int)bounds.xMin && position.TilePosition.X <= (int)bounds.xMax
					&& position.TilePosition.Y >= (int)bounds.yMin && position.TilePosition.Y <= (int)bounds.yMax)
				{
					RemoveObject(model.WorldMapObject.Id);
					removed.Add(model.WorldMapObject);
				}
			}

			for (int i = 0; i < eventData.WorldMapObjects.Count; i++)
			{
				StoreObject(eventData.WorldMapObjects[i]);
			}

			EventsManager.SendEvent(new RegionSegmentUpdatedEvent().Set(eventData.WorldMapObjects, removed));
		}

		/// <summary>
		/// Applies a change the server pushed for the watched area; removed may be null.
		/// </summary>
		public void UpdateObjects(List<WorldMapObject> addedOrUpdated, List<RemovedWorldMapObject> removed)
		{
			addedOrUpdated = addedOrUpdated ?? new List<WorldMapObject>();
			removed = removed ?? new List<RemovedWorldMapObject>();
			var oldObjects = new Dictionary<long, WorldMapObject>();
			var removedObjects = new List<WorldMapObject>();

			for (int i = 0; i < addedOrUpdated.Count; i++)
			{
				oldObjects[addedOrUpdated[i].Id] = GetObjectById(addedOrUpdated[i].Id);
			}

			for (int i = 0; i < removed.Count; i++)
			{
				long id = removed[i].WorldMapObjectPosition.ObjectId;
				WorldMapObject old = GetObjectById(id);
				oldObjects[id] = old;
				if (old != null)
				{
					RemoveObject(id);
					removedObjects.Add(old);
				}
			}

			for (int i = 0; i < addedOrUpdated.Count; i++)
			{
				StoreObject(addedOrUpdated[i]);
			}

			EventsManager.SendEvent(new ObservedRegionSegmentUpdatedEvent().Set(addedOrUpdated, removed, oldObjects));
			EventsManager.SendEvent(new RegionSegmentUpdatedEvent().Set(addedOrUpdated, removedObjects));
		}

		public void AddObject(WorldMapObject worldMapObject)
		{
			StoreObject(worldMapObject);
			EventsManager.SendEvent(new RegionSegmentUpdatedEvent().Set(new List<WorldMapObject> { worldMapObject }, new List<WorldMapObject>()));
		}

		/// <summary>
		/// An object that moved leaves its old tile.
		/// </summary>
		private void StoreObject(WorldMapObject worldMapObject)
		{
			RemoveObject(worldMapObject.Id);
			int tileIndex = GetTileIndex((WorldMapCoordinates)worldMapObject.Position);
			if (WorldMapObjects.TryGetValue(tileIndex, out WorldMapObjectModel previous))
			{
				_tileIndexById.Remove(previous.WorldMapObject.Id);
			}

			WorldMapObjects[tileIndex] = new WorldMapObjectModel().Set(worldMapObject);
			_tileIndexById[worldMapObject.Id] = tileIndex;
		}

		private void RemoveObject(long id)
		{
			if (_tileIndexById.TryGetValue(id, out int tileIndex))
			{
				_tileIndexById.Remove(id);
				WorldMapObjects.Remove(tileIndex);
			}
		}

		public WorldMapObject GetObjectById(long id)
		{
			return _tileIndexById.TryGetValue(id, out int tileIndex) ? GetObjectAt(tileIndex) : null;
		}

		public WorldMapObject GetObjectAt(int tileIndex)
		{
			return WorldMapObjects.TryGetValue(tileIndex, out WorldMapObjectModel model) ? model.WorldMapObject : null;
		}

		public WorldMapObject GetObjectAt(WorldMapCoordinates coordinates)
		{
			return coordinates == null ? null : GetObjectAt(GetTileIndex(coordinates));
		}

		public WorldMapObject GetWorldMapObjectByTileId(int tileIndex)
		{
			return GetObjectAt(tileIndex);
		}

		public WorldMapObject GetWorldMapObjectByWorldMapCoordinates(WorldMapCoordinates coordinates)
		{
			return GetObjectAt(coordinates);
		}

		public WorldMapObjectModel GetModel(WorldMapCoordinates coordinates)
		{
			return WorldMapObjects.TryGetValue(GetTileIndex(coordinates), out WorldMapObjectModel model) ? model : null;
		}

		/// <summary>
		/// The data an object carries tells its type; a vein whose characteristic is a
		/// mercenary base vein counts as one; an object without data on a spaceport's tile is the spaceport.
		/// </summary>
		public WorldMapObjectType GetObjectType(WorldMapObject worldMapObject)
		{
			if (worldMapObject == null)
			{
				return WorldMapObjectType.Unknown;
			}

			if (worldMapObject.PlayerBaseData != null)
			{
				return WorldMapObjectType.PlayerBase;
			}

			if (worldMapObject.MercenaryBaseData != null)
			{
				return WorldMapObjectType.MercenaryBase;
			}

			if (worldMapObject.EncampmentData != null)
			{
				return WorldMapObjectType.Encampment;
			}

			if (worldMapObject.RevealedVeinData != null)
			{
				ItemWod wod = FindWorldMapObjectWodById(worldMapObject.WodId);
				return wod != null && wod.ItemType == nameof(WorldMapObjectType.MercenaryBaseVein)
					? WorldMapObjectType.MercenaryBaseVein
					: WorldMapObjectType.RevealedVein;
			}

			return worldMapObject.Position != null && GetTileTypeAt((WorldMapCoordinates)worldMapObject.Position) == WorldMapObjectType.Spaceport
				? WorldMapObjectType.Spaceport
				: WorldMapObjectType.Unknown;
		}

		/// <summary>
		/// The ground itself: a spaceport, an obstacle of the region's layout, or free.
		/// </summary>
		public WorldMapObjectType GetTileTypeAt(WorldMapCoordinates coordinates)
		{
			if (GetClosestSpaceportCoordinates(coordinates) == coordinates)
			{
				return WorldMapObjectType.Spaceport;
			}

			RegionData regionData = _worldMapData.GetRegionData(coordinates.RegionId);
			int localIndex = coordinates.X + coordinates.Y * RegionWidth;
			if (regionData.GetTileObstacleData(localIndex) != null)
			{
				return WorldMapObjectType.Obstacle;
			}

			TileData designTile = regionData.GetDesignLayerByTileId(localIndex);
			if (designTile != null && (designTile.TileId == (int)WorldMapObjectType.UnstableTerrain || designTile.TileId == (int)WorldMapObjectType.EminentDomain))
			{
				return (WorldMapObjectType)designTile.TileId;
			}

			return WorldMapObjectType.FreeTile;
		}

		public ItemWod FindWorldMapObjectWodById(int wodId)
		{
			if (_wodsById == null)
			{
				_wodsById = new Dictionary<int, ItemWod>();
				foreach (ItemWod wod in _worldmapObjectsMetaData.WorldMapObjects)
				{
					_wodsById[wod.Id] = wod;
				}
			}

			_wodsById.TryGetValue(wodId, out ItemWod found);
			return found;
		}

		public string GetWorldmapObjectNameId(int wodId)
		{
			return FindWorldMapObjectWodById(wodId)?.Name;
		}

		/// <summary>
		/// The resource icon shows on a mercenary base in the player's region within the range the
		/// helper's constant gives.
		/// </summary>
		public bool GetIsResourceIconShownForMercBase(MercenaryBaseData mercenaryBaseData, WorldMapCoordinates coordinates)
		{
			if (mercenaryBaseData == null || coordinates.RegionId != PlayerBasePosition.RegionId || WorldMapHelper == null)
			{
				return false;
			}

			double range = Systems.Get<MillenniumStatsSystem>().StatsMetadata.GetGameConstantValueStat(WorldMapHelper.MercBaseResourceIconRange.Id).Value;
			return GetDistance(PlayerBasePosition, coordinates) <= range;
		}

		/// <summary>
		/// The player's first own base with its position, the start of a march.
		/// </summary>
		public WorldMapObjectPosition GetOwningBasePosition()
		{
			foreach (var pair in OwnPlayerBasesDictionary)
			{
				return new WorldMapObjectPosition { ObjectId = pair.Key, Position = pair.Value.Position };
			}

			return new WorldMapObjectPosition { Position = PlayerBasePosition };
		}

		#endregion

		#region Coordinates

		/// <summary>
		/// Row-major over the whole map: region column and row plus the tile inside it.
		/// </summary>
		public int GetTileIndex(int regionId, int x, int y)
		{
			int globalX = (regionId % RegionsX) * RegionWidth + x;
			int globalY = (regionId / RegionsX) * RegionHeight + y;
			return globalY * _worldMapData.WidthInTiles + globalX;
		}

		public int GetTileIndex(WorldMapCoordinates coordinates)
		{
			return GetTileIndex(coordinates.RegionId, coordinates.X, coordinates.Y);
		}

		/// <summary>
		/// The tile under a global position (x, z).
		/// </summary>
		public int GetTileIndex(int globalX, int globalZ)
		{
			return GetTileIndex(GetCoordinatesFromGlobalPosition(globalX, globalZ));
		}

		public WorldMapCoordinates GetCoordinatesByTileIndex(int tileIndex)
		{
			int globalX = tileIndex % _worldMapData.WidthInTiles;
			int globalY = tileIndex / _worldMapData.WidthInTiles;
			int regionId = globalX / RegionWidth + (globalY / RegionHeight) * RegionsX;
			return new WorldMapCoordinates(regionId, globalX % RegionWidth, globalY % RegionHeight);
		}

		public Vector3 GetGlobalPosition(int regionId, float x, float y)
		{
			int column = regionId % RegionsX;
			int row = regionId / RegionsX;
			return new Vector3(column * RegionWidth + x, 0f, (row + 1) * RegionHeight - y);
		}

		public Vector3 GetGlobalPosition(WorldMapCoordinates coordinates)
		{
			return GetGlobalPosition(coordinates.RegionId, coordinates.XFloat, coordinates.YFloat);
		}

		public Vector3 GetGlobalPositionInt(WorldMapCoordinates coordinates)
		{
			return GetGlobalPosition(coordinates.RegionId, coordinates.X, coordinates.Y);
		}

		/// <summary>
		/// The map wraps around: a global position outside it maps back into it.
		/// </summary>
		public WorldMapCoordinates GetCoordinatesFromGlobalPosition(float globalX, float globalZ)
		{
			float width = _worldMapData.WidthInTiles;
			float height = _worldMapData.HeightInTiles;
			float x = globalX - Mathf.Floor(globalX / width) * width;
			float z = globalZ - Mathf.Floor(globalZ / height) * height;
			int column = Mathf.Min(GlobalToInt(x, RegionWidth), RegionsX - 1);
			int row = Mathf.Min(GlobalToInt(z, RegionHeight), RegionsY - 1);
			return new WorldMapCoordinates(column + row * RegionsX, x - column * RegionWidth, (row + 1) * RegionHeight - z);
		}

		public WorldMapCoordinates GetCoordinatesFromGlobalPosition(int globalX, int globalZ)
		{
			return GetCoordinatesFromGlobalPosition((float)globalX, (float)globalZ);
		}

		/// <summary>
		/// How many whole cells of the given size lie below the value, counting down for
		/// negative values: -0.5 in cells of 1 gives -1.
		/// </summary>
		public static int GlobalToInt(float value, int cellSize)
		{
			return Mathf.FloorToInt(value / cellSize);
		}

		public int GetRegionIdFromPosition(float globalX, float globalZ)
		{
			return GetCoordinatesFromGlobalPosition(globalX, globalZ).RegionId;
		}

		/// <summary>
		/// Of the copies of the position in the wrapping map, the one nearest the camera.
		/// </summary>
		public Vector3 GetClosestGlobalInfinitePosition(WorldMapCoordinates coordinates)
		{
			Vector3 position = GetGlobalPosition(coordinates);
			float width = _worldMapData.WidthInTiles;
			float height = _worldMapData.HeightInTiles;
			position.x += Mathf.Round((CurrentGlobalPosition.x - position.x) / width) * width;
			position.z += Mathf.Round((CurrentGlobalPosition.z - position.z) / height) * height;
			return position;
		}

		/// <summary>
		/// Distance in tiles between the global positions of two tiles.
		/// </summary>
		public float GetDistance(WorldMapCoordinates from, WorldMapCoordinates to)
		{
			return Vector3.Distance(GetGlobalPosition(from), GetGlobalPosition(to));
		}

		/// <summary>
		/// Spaceports stand on a grid of the region's spaceport distance, each in the middle of its
		/// cell; index counts them row by row in the player's region.
		/// </summary>
		public WorldMapCoordinates GetSpaceportCoordinatesAt(int index)
		{
			int distance = _worldMapData.RegionConfiguration.SpaceportDistance;
			int perRow = RegionWidth / distance;
			int cells = perRow * (RegionHeight / distance);
			index = ((index % cells) + cells) % cells;
			return new WorldMapCoordinates(PlayerBasePosition.RegionId, (index % perRow) * distance + distance / 2, (index / perRow) * distance + distance / 2);
		}

		public WorldMapCoordinates GetClosestSpaceportCoordinates(WorldMapCoordinates coordinates)
		{
			int distance = _worldMapData.RegionConfiguration.SpaceportDistance;
			int x = Mathf.Min(coordinates.X / distance, RegionWidth / distance - 1) * distance + distance / 2;
			int y = Mathf.Min(coordinates.Y / distance, RegionHeight / distance - 1) * distance + distance / 2;
			return new WorldMapCoordinates(coordinates.RegionId, x, y);
		}

		#endregion
	}
}
