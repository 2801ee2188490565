/*
 * Builds the parameter list for the boost overview in a fixed order. Beginner's-boost rows come
 * first, and only while that boost is held. Next comes one row for all base peace shield
 * consumables. Last come the timed-buff rows, grouped by target stat and ordered by
 * _boostDisplayOrder. Once the list is filled, the base class creates the entries from it.
 */
using System.Collections.Generic;
using System.Linq;
using ElroRia.Moonshots.Millenium.Consumables.Handlers;
using ElroRia.Millennium.Buffs;
using ElroRia.Millenium.Consumables.Metadata;
using PELSALIA.Millennium;
using ElroRia.Millenium.Units.Metadata;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Millenium.Consumables.Metadata;
using ElroRia.Moonshots.Shared;
using JetBrains.Annotations;
using UnityEngine;
using Object = UnityEngine.Object;

namespace ElroRia.Millenium.BoostOverviewScreen.BoostOverview
{
	public class BoostScreenEntryList : EntryListBase<EntryListParameters>
	{
		[SerializeField]
		protected Widget BeginnersBoostEntry;

		[SerializeField]
		protected List<WodIdAsset> BeginnersBoostWodIds;

		[SerializeField]
		private List<WodIdAsset> _boostDisplayOrder;
		
		protected override IPromise InitializeEntries()
        {
	        ConsumablesSystem consumablesSystem = Systems.Get<ConsumablesSystem>();
	        
	        // A fresh list is built on each run, so rebuilding the entries does not duplicate
	        // rows.
	        Model.EntriesParameters = new List<object>();
	        
	        AddNewbieBoostEntries();

	        // The shield row takes its target content from the first peace shield consumable only,
	        // so at least one must exist. RelatedConsumableIds keeps every peace shield consumable
	        // id, in dictionary key order.
	        List<int> basePeaceShieldIds = new List<int>(consumablesSystem.GetConsumablesOfType(ConsumableType.BasePeaceShields).Keys);
	        Model.EntriesParameters.Add(new BoostScreenEntryParameters
	        {
		        EntryType = ConsumableType.BasePeaceShields,
		        TargetContentWodIds = new List<int>( new [] {consumablesSystem.GetConsumableByWod(basePeaceShieldIds[0]).TargetContentWodId}),
		        RelatedConsumableIds = basePeaceShieldIds
	        });

	        AddEntries(consumablesSystem.GetConsumablesOfType(ConsumableType.TimedBuff));

            return base.InitializeEntries();
        }

        /// <summary>
        /// Rows follow _boostDisplayOrder, not dictionary order. A stat that has timed buffs but is
        /// missing from the order gets no row. An ordered id with no timed buff only logs a
        /// warning.
        /// </summary>
        private void AddEntries(Dictionary<int, ConsumableWod> consumables)
        {
	        Dictionary<int, List<int>> statModifiersWithTimedBuff;
			Dictionary<int, List<int>> relatedConsumables;
	        GetData(consumables, out statModifiersWithTimedBuff, out relatedConsumables);
	        
	        for (var i = 0; i < _boostDisplayOrder.Count; i++)
	        {
		        int key = _boostDisplayOrder[i].Id;
		        if (statModifiersWithTimedBuff.ContainsKey(key))
		        {
			        Model.EntriesParameters.Add(new BoostScreenEntryParameters()
			        {
				        EntryType = ConsumableType.TimedBuff,
				        TargetContentWodIds = statModifiersWithTimedBuff[key],
				        RelatedConsumableIds = relatedConsumables[key]
			        });
		        }
		        else
		        {
			        Debug.LogWarning($"Nothing with key {key}");
		        }
	        }
        }

        /// <summary>
        /// Groups timed-buff consumables by the stat their buff's primary effect targets. For
        /// example, consumables 10 and 12 both using buff 100, and consumable 11 using buff 101,
        /// all on stat 5, give stat 5 the buffs [100, 101, 100] and the consumables [10, 11, 12].
        /// Buff ids can repeat, but consumable ids are added only once.
        /// </summary>
        private static void GetData(Dictionary<int, ConsumableWod> consumables, out Dictionary<int, List<int>> statModifiersWithTimedBuff, out Dictionary<int, List<int>> relatedConsumables)
        {
	        statModifiersWithTimedBuff = new Dictionary<int, List<int>>();
			relatedConsumables = new Dictionary<int, List<int>>();
	        ConsumableTimeBuffHandler timeBuffHandler = Systems.Get<ConsumablesSystem>().GetHandler<ConsumableTimeBuffHandler>();
	        foreach (ConsumableWod consumable in consumables.Values)
	        {
		        TimedBuffWod timedBuff = timeBuffHandler.GetTimedBuffById(consumable.TargetContentWodId);

		        // Both dictionaries receive each key together, so AddEntries can index
		        // relatedConsumables whenever statModifiersWithTimedBuff contains the key.
		        if (!statModifiersWithTimedBuff.ContainsKey(timedBuff.PrimaryEffect.TargetStatWodId))
		        {
			        statModifiersWithTimedBuff.Add(timedBuff.PrimaryEffect.TargetStatWodId, new List<int>());
			        relatedConsumables.Add(timedBuff.PrimaryEffect.TargetStatWodId, new List<int>());
		        }

		        statModifiersWithTimedBuff[timedBuff.PrimaryEffect.TargetStatWodId].Add(consumable.TargetContentWodId);
		        if (!relatedConsumables[timedBuff.PrimaryEffect.TargetStatWodId].Contains(consumable.Id))
		        {
			        relatedConsumables[timedBuff.PrimaryEffect.TargetStatWodId].Add(consumable.Id);
		        }
	        }
        }

        public bool HasBeginnersBoost()
        {
	        return Systems.Get<MillenniumBuffsSystem>().HasBeginnersBoost();
        }

        /// <summary>
        /// EntryPrefabs is cleared on every build, so its count afterwards is non-zero only when
        /// beginner rows were added. Each beginner wod id gets one prefab and one parameter object,
        /// which keeps the two lists aligned at the front.
        /// </summary>
        private void AddNewbieBoostEntries()
        {
	        Model.EntryPrefabs.Clear();
	        if (!HasBeginnersBoost())
		        return;
	        
	        for (int i = 0; i < BeginnersBoostWodIds.Count; i++)
	        {
		        Model.EntryPrefabs.Add(BeginnersBoostEntry);
		        Model.EntriesParameters.Add(new BoostScreenNewbieEntryParameters().Set(BeginnersBoostWodIds[i].Id));
	        }
			
        }
    }
}
