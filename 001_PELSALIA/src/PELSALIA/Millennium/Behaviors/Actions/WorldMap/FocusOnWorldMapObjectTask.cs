/*
 * Behaviour-tree action that moves the world map camera to an object chosen by tile id or by
 * object id, either by a smooth follow or by an immediate jump. It fails only when the object
 * cannot be resolved; the camera move itself is sent as an event and not awaited.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using PELSALIA.Millennium.Behaviors.Runtime;
using ElroRia.Millenium.WorldMap;
using ElroRia.Millenium.WorldMap.Events;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Behaviors.Actions.WorldMap
{
	[TaskCategory("WorldMap/WorldObjects")]
	[TaskDescription("Gets the Id of an object by its tile id. Fails when the object is not yet loaded or doesn't exist.")]
	[TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}WorldMap.png")]
	public class FocusOnWorldMapObjectTask : Action
	{
		[Tooltip("Id of the object to focus, use this by default")]
		public SharedLong InputWorldMapObjectId;

		[Tooltip("Tile Id to use when Id of the object is not enough (e.g. Spaceports)")]
		public SharedInt InputWorldMapTileId;

		[Tooltip("Indicates if we should use the tileId or the world map object id")]
		public bool InputUseTileId;

		public bool InputFocusSmoothly;

		private WorldMapSystem _worldMapSystem;

		public override void OnAwake()
		{
			_worldMapSystem = Systems.Get<WorldMapSystem>();
		}

		public override TaskStatus OnUpdate()
		{
			var desiredWorldMapObject = GetDesiredWorldMapObject();

			// focus on it
			if (desiredWorldMapObject != null)
			{
				// Smooth mode converts the object's region and tile coordinates to a global
				// position and asks the camera to follow an empty target placed there.
				if (InputFocusSmoothly)
				{
					var pos = desiredWorldMapObject.Position;
					var positionToFocusOn = _worldMapSystem.GetGlobalPosition(pos.RegionId, pos.TilePosition.X, pos.TilePosition.Y);
					var followTarget = new WorldmapCameraFollowEmptyObject(positionToFocusOn, true);
					EventsManager.SendEvent(new WorldMapCameraFollowEvent().Set(followTarget));
				}
				else
				{
					// Immediate mode sends the object's map position as is, without the global
					// conversion used above.
					EventsManager.SendEvent(new ChangeWorldMapPositionEvent().Set(desiredWorldMapObject.Position));
				}

				return TaskStatus.Success;
			}

			return TaskStatus.Failure;
		}

		private WorldMapObject GetDesiredWorldMapObject()
		{
			// The flag picks one input; the other is ignored.
			if (InputUseTileId)
			{
				return _worldMapSystem.GetWorldMapObjectByTileId(InputWorldMapTileId.Value);
			}

			return _worldMapSystem.GetObjectById(InputWorldMapObjectId.Value);
		}
	}
}
