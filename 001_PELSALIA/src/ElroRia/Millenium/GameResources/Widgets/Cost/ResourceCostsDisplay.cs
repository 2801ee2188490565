/*
 * Turns a resource-to-amount dictionary into an entry list with one ResourceCostEntryParameters
 * for each pair, keyed by resource id. FillEntries rebuilds the list's parameters from
 * Model.Costs. InitializeData fills them before it spawns the list. SetCosts refills them and
 * passes them on if the list already exists.
 */
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.GameResources.Widgets.Cost
{
    /// <summary>
    /// The resources a purchase costs, one entry a resource, in the order of the cost table.
    /// </summary>
    public class ResourceCostsDisplay : Widget<ResourceCostsDisplayParameters>
    {
        [SerializeField]
        [SlotConstrain(typeof(EntryList))]
        private EntryListSlotContent _costList;

        protected override IPromise InitializeData()
        {
            FillEntries();
            return Promise.All(base.InitializeData(), SpawnContentInLayout(_costList, _costList.Parameters));
        }

        public void SetCosts(Dictionary<int, long> costs)
        {
            Model.Costs = costs;
            FillEntries();
            // contentInstance is empty until the list has been spawned; a SetCosts call before
            // that only changes the parameters, and the spawn picks them up later.
            Widget list = _costList.contentInstance;
            if (list)
            {
                list.UpdateData(_costList.Parameters);
            }
        }

        private void FillEntries()
        {
            // Clearing first means that repeated calls replace the entries instead of appending to
            // them.
            _costList.Parameters.EntriesParameters.Clear();
            _costList.Parameters.EntriesIds.Clear();
            if (Model.Costs == null)
            {
                // Null costs leave an empty list instead of the previous entries.
                return;
            }
            foreach (var cost in Model.Costs)
            {
                _costList.Parameters.EntriesParameters.Add(new ResourceCostEntryParameters().Set(cost.Key, cost.Value));
                // Ids are the dictionary keys, so no two entries share an id.
                _costList.Parameters.EntriesIds.Add(cost.Key);
            }
        }
    }

    public class ResourceCostsDisplayParameters : WidgetParameters
    {
        public Dictionary<int, long> Costs;

        public ResourceCostsDisplayParameters Set(Dictionary<int, long> costs)
        {
            Costs = costs;
            return this;
        }
    }
}
