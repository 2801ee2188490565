/*
 * Trap building task that takes its asset data from TrapsSystem and sends trap-specific time skip
 * and cancel events keyed by its server id.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Millenium.Units.Events;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Units.Data
{
    public class TrapTask : CombatAssetTrainingTask
    {
        public override string Type => "TRAP";

        public TrapTask(long id, int wodId, long numTraps, TaskDuration taskDuration) : base(id, wodId, numTraps, taskDuration)
        {
            CombatAssetSystem = Systems.Get<TrapsSystem>();
            CombatAssetWod = CombatAssetSystem.GetCombatAssetWod(wodId);
            // Keeps a positive duration from the server; otherwise it computes the train time for
            // the whole count through TrapsSystem, with the count cast to int.
            SecondsDuration = SecondsDuration > 0 ? SecondsDuration : CombatAssetSystem.GetTrainTime(wodId, (int) ActiveAmount);
        }

        protected override void OnSkipTask(List<QuantityItemWod> consumblesToUse, bool useHardCurrency, bool buyAndUse)
        {
            EventsManager.SendEvent(new TrapsConstructionTimeSkipEvent().Set(UniqueIdPerType, consumblesToUse, useHardCurrency, buyAndUse));
        }
        
        public override void OnCancel()
        {
            EventsManager.SendEvent(new TrapsConstructionCancelEvent().Set(UniqueIdPerType));
        }
    }
}
