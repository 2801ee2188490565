/*
 * Behaviour-tree action that looks up the world map object on a tile and writes that object's id
 * to a shared output. It fails, leaving the output untouched, when no object is returned for the
 * tile.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using PELSALIA.Millennium.Behaviors.Runtime;
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Behaviors.Actions.WorldMap
{
	[TaskCategory("WorldMap/WorldObjects")]
	[TaskDescription("Gets the Id of an object by its tile id. Fails when the object is not yet loaded or doesn't exist.")]
	[TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}WorldMap.png")]
	public class GetObjectIdForTileIdTask : Action
	{
		public SharedInt InputTileId;
		/// <summary>
		/// Holds the resolved object id for later tasks in the tree.
		/// </summary>
		public SharedLong OutputWorldMapObjectId;

		private WorldMapSystem _worldMapSystem;

		public override void OnAwake()
		{
			_worldMapSystem = Systems.Get<WorldMapSystem>();
		}

		public override TaskStatus OnUpdate()
		{
			var worldMapObject = _worldMapSystem.GetWorldMapObjectByTileId(InputTileId.Value);

			if (worldMapObject != null)
			{
				OutputWorldMapObjectId.SetValue(worldMapObject.Id);

				return TaskStatus.Success;
			}

			return TaskStatus.Failure;
		}
	}
}
