/*
 * One-time reward dialog whose scrollable list is filled from the serialized entry parameters.
 * Each call builds a new list, so an empty inspector list gives an empty list.
 */
using System.Collections.Generic;

namespace PELSALIA.Millennium
{
    public class IncentivizedAllianceDialog : OneTimeRewardDialog
    {
        [UnityEngine.SerializeField]
        private List<IncentivizedAllianceDialogEntryParameters> _incentivizedParameters = new List<IncentivizedAllianceDialogEntryParameters>();

        protected override void UpdateScrollableContentParameters()
        {
            ScrollableContent.Parameters.EntriesParameters = new List<object>();
            for (var index = 0; index < _incentivizedParameters.Count; index++)
            {
                // The entries are added as plain objects because EntriesParameters is a
                // List<object>.
                ScrollableContent.Parameters.EntriesParameters.Add(_incentivizedParameters[index]);
            }
        }
    }
}
