/*
 * Behaviour-tree condition that reads a mercenary base's configured garrison and succeeds only
 * when no unit in it reaches the forbidden tier. It fails if the object, its mercenary data or the
 * matching config entry is missing, so a base that cannot be resolved never counts as free.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using PELSALIA.Millennium.Behaviors.Runtime;
using ElroRia.Millenium.Units.Metadata;
using ElroRia.Millenium.WorldMap;
using ElroRia.Millenium.WorldMap.Metadata;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Behaviors.Actions.WorldMap
{
	/// <summary>
	/// Checks if the given mercenary base is free of enough units to win it.
	/// </summary>
	[TaskCategory("WorldMap/WorldObjects")]
	[TaskDescription("Indicates if the given mercenary base has no units of the given tier or higher.")]
	[TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}WorldMap.png")]
	public class IsBaseFreeOfUnitsOfTier : Conditional
	{
		public SharedLong InputWorldMapObjectId;

		[Tooltip("Tier of units we want to check, if any is present, this task will fail")]
		public SharedInt InputForbiddenUnitTiers = 3;

		private WorldMapSystem _worldMapSystem;
		private UnitsSystem _unitsSystem;

		public override void OnAwake()
		{
			_worldMapSystem = Systems.Get<WorldMapSystem>();
			_unitsSystem = Systems.Get<UnitsSystem>();
		}

		public override TaskStatus OnUpdate()
		{
			var worldMapId = this.InputWorldMapObjectId.Value;
			var worldmapObject = _worldMapSystem.GetObjectById(worldMapId);

			if (worldmapObject == null || worldmapObject.MercenaryBaseData == null)
				return TaskStatus.Failure;

			var mercenaryBaseWod = _worldMapSystem.WorldMapHelper.FindMercBaseWithWodId(worldmapObject.MercenaryBaseData.ConfigWodId);

			if (mercenaryBaseWod == null)
				return TaskStatus.Failure;

			var inputForbiddenTier = InputForbiddenUnitTiers.Value;

			foreach (var unitAmount in mercenaryBaseWod.UnitAmounts)
			{
				// the base must have a few units of this class
				if (unitAmount.Upper > 0)
				{
					var unitWod = _unitsSystem.GetUnitWod(unitAmount.TargetWodId);

					// Unit ids that have no unit config are skipped rather than failing the check.
					if (unitWod != null)
					{
						// and, if the unit tier is that high or higher, we lose
						if (unitWod.Tier >= inputForbiddenTier)
							return TaskStatus.Failure;
					}
				}
			}

			// This is also reached when the base lists no units at all.
			return TaskStatus.Success;
		}
	}
}
