/*
 * Behaviour-tree condition that succeeds only when the world map object with the given id resolves
 * and its level is strictly above the input level. A missing object fails.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using PELSALIA.Millennium.Behaviors.Runtime;
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Behaviors.Actions.WorldMap
{
	[TaskCategory("WorldMap/WorldObjects")]
	[TaskDescription("Indicates if the base indicated by id is over the given level")]
	[TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}WorldMap.png")]
	public class IsBaseOverLevel : Conditional
	{
		/// <summary>
		/// The base level has to exceed this threshold; being equal to it is not enough.
		/// </summary>
		public SharedInt InputBaseLevel;

		public SharedLong InputWorldMapObjectId;

		private WorldMapSystem _worldMapSystem;

		public override void OnAwake()
		{
			_worldMapSystem = Systems.Get<WorldMapSystem>();
		}

		public override TaskStatus OnUpdate()
		{
			var worldMapId = this.InputWorldMapObjectId.Value;
			var levelToCompare = this.InputBaseLevel.Value;
			var wmObject = _worldMapSystem.GetObjectById(worldMapId);

			// this should be checked by previous actions, etc. but just in case
			if (wmObject != null)
			{
				var baseLevel = _worldMapSystem.WorldMapHelper.GetLevel(wmObject);

				// The comparison is strict: a level 5 base fails against an input of 5 and
				// succeeds against an input of 4.
				if (baseLevel > levelToCompare)
				{
					return TaskStatus.Success;
				}
			}

			return TaskStatus.Failure;
		}
	}
}
