/*
 * Posts locally built server events and then ends at once. The events are an empty inventory
 * update and a partial units update giving 100 of UnitWodId. If the task system has a UNIT task, a
 * removal of the one closest to expiry follows, marked TaskCompleted.
 */
using Com.Elroria.Millennium.Protobuf;
using Com.Elroria.Millennium.Protobuf.Commons;
using PELSALIA.Millennium.Network;
using PELSALIA.Millennium.Tasks;
using ElroRia.Moonshots.Millenium.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    [CreateAssetMenuAttribute(menuName = "ScriptableObjects/Tutorial/TutorialInstruction/PlayerTimeSkipTask")]
    public class PlayerTimeSkipTaskTutorialInstruction : TutorialInstruction
    {
        public WodIdAsset UnitWodId;

        public override void Begin()
        {
            // The inventory list is deliberately empty.
            var inventoryEvent = new ServerInventoryUpdatedEvent().Set(new System.Collections.Generic.List<Quantity>
            {
            });

            EventsManager.SendEvent(inventoryEvent);

            var quantityUpdateList = new System.Collections.Generic.List<Quantity>
            {
                new Quantity { WodId = UnitWodId.Id, Amount = 100 }
            };

            // ListIsPartial means only this one unit entry is sent.
            var trainingQuantityUpdatedEvent = new Assets.ElroRia.Millenium.Scripts.Network.Events.ServerUnitsUpdatedEvent().Set(quantityUpdateList, ServerListCompleteState.ListIsPartial);
            EventsManager.SendEvent(trainingQuantityUpdatedEvent);

            var taskSystem = Systems.Get<ITaskSystem>();
            // When no UNIT task exists, no removal is sent, but the step still ends.
            var closestTask = taskSystem.GetClosestTaskToExpireByType("UNIT");

            if (closestTask != null)
            {
                var removedTaskEvent = new ServerUnitTasksRemovedEvent().Set(new System.Collections.Generic.List<long> { closestTask.UniqueIdPerType }, TaskTerminationReason.TaskCompleted);
                EventsManager.SendEvent(removedTaskEvent);
            }
            End();
        }
    }
}
