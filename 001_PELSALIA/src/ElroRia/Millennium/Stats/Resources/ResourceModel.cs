/*
 * Holds one resource's widget state: three stats for the amount held, the production rate and the
 * capacity, plus the modifier ids that feed production and capacity. Values live in the stat
 * objects passed to the constructor. RefreshStats and RefreshPossesed write new values into those
 * objects and then notify observers, and the computed properties read them each time they are
 * asked. Name is localized on every read through the affixes holder registered in Systems.
 */
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millennium.Stats.Resources
{
    public sealed class ResourceModel : Observable<ResourceModel>, IWidgetModel
    {
        public readonly IValueStat PossessedStat;
        public readonly IValueStat ProductionCalc;
        public readonly IValueStat CapacityCalc;
        public readonly List<int> ProductionStatModifierIds;
        public readonly List<int> CapacityStatModifierIds;
        
        private string _resourceNameId;
        public ResourceModel(string nameId, IValueStat possessed, IValueStat production, IValueStat capacity, List<int> productionStatModifiers, List<int> capacityStatModifiers)
        {
            _resourceNameId = nameId;
            PossessedStat = possessed;
            ProductionCalc = production;
            CapacityCalc = capacity;
            ProductionStatModifierIds = productionStatModifiers;
            CapacityStatModifierIds = capacityStatModifiers;
        }

        /// <summary>
        /// Lets a caller tell whether a changed stat concerns this resource: true when the id is
        /// the production or capacity stat, or appears in either modifier id list.
        /// </summary>
        public bool HasReferenceToStat(int statId)
        {
            return (ProductionCalc.Id == statId || CapacityCalc.Id == statId ||
                ProductionStatModifierIds.Contains(statId) || CapacityStatModifierIds.Contains(statId));
        }

        public double Capacity
        {
            get
            {
                return CapacityCalc.Value;
            }
        }

        /// <summary>
        /// True only when something is produced and storage is not full. For example, 40 of 100
        /// with production 10 is active, and 100 of 100 is not.
        /// </summary>
        public bool IsProductionActive
        {
            get
            {
                return Production > 0 && CurrentValue < Capacity;
            }
        }
        
        public double Production
        {
            get
            {
                return ProductionCalc.Value;
            }
        }

        public double CurrentValue
        {
            get
            {
                return PossessedStat.Value;
            }
        }

        public string Name
        {
            get
            {
                return Systems.Get<PELSALIA.Millennium.IAffixesHolder>().Affixes.Name.Format(_resourceNameId);
            }
        }
        
        public string NameId
        {
            get
            {
                return _resourceNameId;
            }
        }
        
        public string IconId
        {
            get
            {
                return $"{_resourceNameId}";
            }
        }

        /// <summary>
        /// Observers are notified once, after all three stats have been refreshed.
        /// </summary>
        public void RefreshStats(Dictionary<int, IValueStat> allStats)
        {
            RefreshStat(PossessedStat, allStats);
            RefreshStat(ProductionCalc, allStats);
            RefreshStat(CapacityCalc, allStats);
            OnObservableChanged(this);
        }

        /// <summary>
        /// Copies the value from the stat with the same id in allStats. A missing id keeps the
        /// current value, and a null stat is skipped.
        /// </summary>
        public void RefreshStat(IValueStat stat, Dictionary<int, IValueStat> allStats)
        {
            if (stat != null)
            {
                stat.Value = allStats.ContainsKey(stat.Id) ? allStats[stat.Id].Value : stat.Value;
            }
        }
        
        /// <summary>
        /// Copies only the value, without checking that the ids match, then notifies observers.
        /// </summary>
        public void RefreshPossesed(IValueStat possesedStat)
        {
            PossessedStat.Value = possesedStat.Value;
            OnObservableChanged(this);
        }
    }
}
