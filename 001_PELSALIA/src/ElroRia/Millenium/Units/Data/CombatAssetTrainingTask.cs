/*
 * Base task for training a batch of combat assets. It stores the server id, the asset wod id and
 * the unit count. Subclasses set CombatAssetSystem and CombatAssetWod in their constructors, and
 * Name depends on both. Consumable skips and hard-currency skips both go through OnSkipTask, where
 * each subclass sends its own event, and the speed-up action opens the time skip screen for this
 * task.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf;
using PELSALIA.Millennium;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Millenium.Consumables.Widgets.UseScreens;
using ElroRia.Millenium.Tasks.Data;
using ElroRia.Millenium.Units.Metadata;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Units.Data
{
    public abstract class CombatAssetTrainingTask : Task, ISpeedUpEligibleTask, IHardCurrencySkippableTask
    {
        private long _id;
        private int _wodId;

        protected CombatAssetWod CombatAssetWod { get; set; }
        
        public long ActiveAmount { get; private set; }
        protected CombatAssetSystem CombatAssetSystem { get; set; }

        public override int WodItemId => _wodId;

        /// <summary>
        /// Reads properties that only subclass constructors assign, so it is usable only after
        /// construction completes.
        /// </summary>
        public override string Name => CombatAssetSystem.GetLocalizedName(CombatAssetWod.Id);

        protected CombatAssetTrainingTask(long id, int wodId, long numUnits, TaskDuration taskDuration) : base(taskDuration)
        {
            _id = id;
            _wodId = wodId;
            ActiveAmount = numUnits;
        }

        /// <summary>
        /// Override this to use target combat asset system for target combat asset unit
        /// </summary>
        /// <param name="consumblesToUse"></param>
        /// <param name="useHardCurrency"></param>
        /// <param name="buyAndUse"></param>
        protected abstract void OnSkipTask(List<QuantityItemWod> consumblesToUse, bool useHardCurrency, bool buyAndUse);

        /// <summary>
        /// Converts the consumable id-to-count map into a list; a null map passes a null list, and
        /// the hard-currency flag is always false on this path.
        /// </summary>
        public override void UseConsumable(Dictionary<int, int> neededConsumables, bool buyAndUse)
        {
            List<QuantityItemWod> consumables = null;
            if (neededConsumables != null)
            {
                consumables = new List<QuantityItemWod>();
                foreach (var entry in neededConsumables)
                {
                    consumables.Add(new QuantityItemWod(entry.Key, (long) entry.Value));
                }
            }

            OnSkipTask(consumables, false, buyAndUse);
        }

        public void HardCurrencySkip()
        {
            // No consumables and no buy-and-use; only the hard-currency flag is set.
            OnSkipTask(null, true, false);
        }

        public override string SecondaryLabelText => GetSecondaryLabelText(Name, ActiveAmount.ToQuantityString());
        
        public override long UniqueIdPerType => _id;
        
        public void DoTaskSpeedupAction()
        {
            Tasks.MillenniumTaskSystem taskSystem = Systems.Get<Tasks.MillenniumTaskSystem>();
            string timeSkipAsset = taskSystem.TimeSkipScreen.AssetName;
            EventsManager.SendEvent(new OpenScreen().Set(timeSkipAsset, new ConsumableUseTimeSkipScreenParameters().Set(this)));
        }
    }
}
