/*
 * Behaviour-tree condition that succeeds when the object with the given id holds revealed vein
 * data and is not excluded by the prospecting helper's filter. Each true input adds one exclusion
 * flag to the filter before the helper is asked. An unknown object or one without vein data fails.
 */
using BehaviorDesigner.Runtime.Tasks;
using PELSALIA.Millennium.Behaviors.Runtime;
using ElroRia.Millenium.Prospecting;
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Behaviors.Actions.WorldMap
{
	/// <summary>
	/// Checks if the world map object with the given id is really a revealed vein.
	/// </summary>
	/// <seealso cref="Conditional" />
	[TaskCategory("WorldMap/WorldObjects")]
	[TaskDescription("Gets a world map object by its Id, if it's a revealed vein, it will also check for the additional requirements. Otherwise, it will fail.")]
	[TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}WorldMap.png")]
	public class IsObjectRevealedVein : Conditional
	{
		public SharedLong InputWorldMapObjectId;

		public bool InputIsVeinUnoccuppied;
		public bool InputIsVeinUntargeted;
		private ProspectingSystem _prospectingSystem;

		private WorldMapSystem _worldMapSystem;

		public override void OnAwake()
		{
			_worldMapSystem = Systems.Get<WorldMapSystem>();
			_prospectingSystem = Systems.Get<ProspectingSystem>();
		}

		public override TaskStatus OnUpdate()
		{
			var wmo = _worldMapSystem.GetObjectById(InputWorldMapObjectId.Value);

			if (wmo != null && wmo.RevealedVeinData != null)
			{
				var helper = _prospectingSystem.ProspectingHelper;
				// The filter starts from the take-all value, and the flags below are combined into
				// it bitwise.
				var revealedVeinFilters = ProspectingHelper.RevealedVeinFilter.TakeAllVeins;

				if (InputIsVeinUnoccuppied)
				{
					revealedVeinFilters |= ProspectingHelper.RevealedVeinFilter.IgnoreVeinsOccupiedByMarches;
				}

				if (InputIsVeinUntargeted)
				{
					revealedVeinFilters |= ProspectingHelper.RevealedVeinFilter.IgnoreVeinsTargetedByMarches;
				}

				// The result is inverted: success means the helper found no reason under the built
				// filter to ignore this vein.
				if (!helper.CanIgnoreVeinDueToFilter(wmo, revealedVeinFilters))
				{
					return TaskStatus.Success;
				}
			}

			return TaskStatus.Failure;
		}
	}
}
