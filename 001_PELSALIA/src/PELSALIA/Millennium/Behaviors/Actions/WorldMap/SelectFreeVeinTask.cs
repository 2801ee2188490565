/*
 * Picks one revealed vein in the scanning area and writes its id to the shared output. Each tick
 * fetches the revealed veins, optionally without those already targeted by marches. It sorts them
 * with the distance comparer and takes the first. The task succeeds when any vein exists and fails
 * otherwise.
 */
using BehaviorDesigner.Runtime.Tasks;
using ElroRia.Millenium.Prospecting;
using PELSALIA.Millennium.Behaviors.Runtime;
using PELSALIA.Millennium.WorldMap.Prospecting;
using ElroRia.Moonshots.Shared;
using Action = BehaviorDesigner.Runtime.Tasks.Action;

namespace PELSALIA.Millennium.Behaviors.Actions.WorldMap
{
    /// <summary>
    /// Task that outputs the Id of a closest vein to player that is a free vein
    /// </summary>
    [TaskCategory("PlayerBase/Prospecting")]
    [TaskDescription("Selects the closest, untargeted vein to the player, if there is one")]
    [TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}Signal.png")]
    public class SelectFreeVeinTask : Action
    {
        /// <summary>
        /// When true, veins already targeted by marches are left out. When false, every revealed
        /// vein in the scanning area is a candidate.
        /// </summary>
        public bool InputUntargetedOnlyVein;

        public SharedLong OutputSelectedWorldMapObjectId;

        private ProspectingSystem _prospectingSystem;

        private readonly ProspectingModelDistanceComparer _comparer = new ProspectingModelDistanceComparer();

        public override void OnAwake()
        {
            _prospectingSystem = Systems.Get<ProspectingSystem>();
        }

        public override TaskStatus OnUpdate()
        {
            ProspectingHelper prospectingHelper = _prospectingSystem.ProspectingHelper;
            ProspectingHelper.RevealedVeinFilter revealedVeinFilter =
                InputUntargetedOnlyVein
                    ? ProspectingHelper.RevealedVeinFilter.IgnoreVeinsTargetedByMarches
                    : ProspectingHelper.RevealedVeinFilter.TakeAllVeins;
            var allRevealedVeins = prospectingHelper.GetAllRevealedVeinsInScanningArea(revealedVeinFilter);

            // The list is sorted in place on every tick, and the entry at index 0 after sorting is
            // the pick. An empty list gives Failure and leaves the output unchanged.
            allRevealedVeins.Sort(_comparer);
            if (!allRevealedVeins.Empty())
            {
                var model = allRevealedVeins[0];
                OutputSelectedWorldMapObjectId.SetValue(model.Id);
                return TaskStatus.Success;
            }

            return TaskStatus.Failure;
        }
    }
}
