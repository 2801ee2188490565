/*
 * Passes its LabelParameters model directly to a serialized label slot behaviour, spawns nothing
 * and completes at once with a resolved promise.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class IncentivizedAllianceDesription : Widget<LabelParameters>
    {
        [UnityEngine.SerializeField] 
        private LabelSlotContentBehaviour _description;

        protected override IPromise InitializeData()
        {
            _description.LabelParameters = Model;

            return Promise.Resolved();
        }
    }
}
