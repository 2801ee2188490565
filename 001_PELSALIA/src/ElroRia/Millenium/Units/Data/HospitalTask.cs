/*
 * Task for units being revived. It records the unit counts, builds a per-id lookup and a running
 * total, and works out its own duration from the units' revive times when the base constructor
 * left none. Its speed-up, skip, cancel and alliance help actions send events instead of changing
 * state itself.
 */
using System;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf;
using Com.Elroria.Millennium.Protobuf.Commons;
using PELSALIA.Millennium;
using ElroRia.Millenium.Alliance;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Millenium.Consumables.Widgets.UseScreens;
using ElroRia.Millenium.Scripts.Tasks.Data;
using ElroRia.Millenium.Scripts.Units.Events;
using ElroRia.Millenium.Tasks.Data;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Units.Data
{
    public sealed class HospitalTask : Task, ISpeedUpEligibleTask, IAllianceHelpEligibleTask, IHardCurrencySkippableTask
    {
        private long _id;
        private UnitsSystem _unitsSystem;
        /// <summary>
        /// Filled in the constructor; a repeated WodId keeps its last amount, while UnitTotalAmount
        /// still adds every entry.
        /// </summary>
        private Dictionary<int, long> _unitDictionary = new Dictionary<int, long>();
        public List<Quantity> UnitsList { get; private set; }

        public bool CanRequestHelp => this.CanHelpBeRequested();

        public bool HasRequestedHelp { get; set; }

        public bool IsRequestHelpAllowed { get; private set; }

        private static AllianceSystem AllianceSystem => Systems.Get<AllianceSystem>();

        public HospitalTask(long id, List<Quantity> unitsList, TaskDuration taskDuration, bool canRequestHelp) : base(taskDuration)
        {
            _id = id;
            _unitsSystem = Systems.Get<UnitsSystem>();
            
            UnitsList = unitsList;
            
            IsRequestHelpAllowed = canRequestHelp;
            UnitTotalAmount = 0;

            for (int i = 0; i < UnitsList.Count; i++)
            {
                var quantity = UnitsList[i];
                _unitDictionary[quantity.WodId] = quantity.Amount;
                UnitTotalAmount += quantity.Amount;
            }

            // A positive duration from the base constructor is kept; only zero or less is
            // recomputed.
            if (SecondsDuration > 0)
            {
                return;
            }

            // Sums each entry's revive time for its amount, each cast to int. Example: revive
            // times of 30 and 45 seconds give a 75-second duration.
            int hospitalizationTime = 0;
            for (int i = 0; i < UnitsList.Count; i++)
            {
                var quantity = UnitsList[i];
                hospitalizationTime += (int) _unitsSystem.GetReviveTime(quantity.WodId,  quantity.Amount);
            }
            SecondsDuration = hospitalizationTime;
        }

        public long UnitTotalAmount { get; private set; }

        /// <summary>
        /// An unknown id gives 0; stored amounts are cast from long to int.
        /// </summary>
        public int GetUnitAmount(int unitWodId)
        {
            return _unitDictionary.TryGetValue(unitWodId, out long result) ? (int) result : 0;
        }

        public override long UniqueIdPerType => _id;
        
        public override string Type => "HOSPITAL";
        public override int WodItemId => -1; //no wod needed, we use units list
        public override string Name => string.Empty; //unused
        /// <summary>
        /// Same conversion as the training tasks: a null map passes a null list, and hard currency
        /// is never used on this path.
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

            EventsManager.SendEvent(new UnitsRevivalTimeSkipEvent().Set(consumables, false, buyAndUse));
        }

        public override string SecondaryLabelText => GetSecondaryLabelText(UnitTotalAmount);

        public void DoTaskSpeedupAction()
        {
            EventsManager.SendEvent(new OpenScreen().Set(Systems.Get<Tasks.MillenniumTaskSystem>().TimeSkipScreen.AssetName, new ConsumableUseTimeSkipScreenParameters().Set(this)));
        }

        public void DoTaskHelpAction()
        {
            // The help request carries the current alliance id and this task's server id.
            EventsManager.SendEvent(new SeekForAllianceHelpEvent().Set(AllianceSystem.AllianceId, UniqueIdPerType));
        }

        public void HardCurrencySkip()
        {
            // Hard-currency skip: no consumables, hard currency on, buy-and-use off.
            EventsManager.SendEvent(new UnitsRevivalTimeSkipEvent().Set(null, true, false));
        }

        public override void OnCancel()
        {
            // This cancel event carries no task id, unlike the cancel events of the training
            // tasks.
            EventsManager.SendEvent(new UnitsRevivalCancelEvent());
        }
    }
}
