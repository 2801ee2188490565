/*
 * Unit recruitment task that takes its asset data from UnitsSystem and sends recruitment time skip
 * and cancel events keyed by its server id.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf;
using PELSALIA.Millennium;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Millenium.Units.Events;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Units.Data
{
    public class UnitTask : CombatAssetTrainingTask
    {
        public override string Type => "UNIT";

        public UnitTask(long id, int wodId, long numUnits, TaskDuration taskDuration) : base(id, wodId, numUnits, taskDuration)
        {
            CombatAssetSystem = Systems.Get<UnitsSystem>();
            CombatAssetWod = CombatAssetSystem.GetCombatAssetWod(wodId);
            // Keeps a positive duration from the server; otherwise it computes the train time for
            // the whole count through UnitsSystem, with the count cast to int.
            SecondsDuration = SecondsDuration > 0 ? SecondsDuration : CombatAssetSystem.GetTrainTime(wodId, (int) ActiveAmount);
        }
        
        protected override void OnSkipTask(List<QuantityItemWod> consumblesToUse, bool useHardCurrency, bool buyAndUse)
        {
            EventsManager.SendEvent(new UnitsRecruitmentTimeSkipEvent().Set(UniqueIdPerType, consumblesToUse, useHardCurrency, buyAndUse));
        }
        
        public override void OnCancel()
        {
            EventsManager.SendEvent(new UnitsRecruitmentCancelEvent().Set(UniqueIdPerType));
        }
    }
}
