/*
 * Variant of the reward screen that lists serialized description-and-icon entries instead of
 * rewards. Its negative button only invokes the model's negative callback.
 */
using System.Collections.Generic;

namespace PELSALIA.Millennium
{
    public class IncentivizedAllianceScreen : IncentivizedAllianceRewardScreen
    {
        [UnityEngine.SerializeField]
        private List<IncentivizedAllianceDialogEntryParameters> _incentivizedParameters = new List<IncentivizedAllianceDialogEntryParameters>();

        /// <summary>
        /// Model.Rewards is not read, so this screen works with it unset.
        /// </summary>
        protected override List<object> CreateParametersForEntries()
        {
            var res = new List<object>();

            for (var index = 0; index < _incentivizedParameters.Count; index++)
            {
                res.Add(_incentivizedParameters[index]);
            }

            return res;
        }

        /// <summary>
        /// There is no base call, so neither Close nor the CloseScreen event happens here.
        /// </summary>
        protected override void OnNegativePressed()
        {
            if (Model.OnNegative != null)
            {
                Model.OnNegative();
            }
        }
    }
}
