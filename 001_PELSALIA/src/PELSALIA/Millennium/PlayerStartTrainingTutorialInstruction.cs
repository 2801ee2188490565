/*
 * Posts locally built server update events for unit training and then ends. First comes a non-full
 * units update with an empty list, then a unit task list flagged ListIsComplete that holds one
 * UnitTask built from the public fields.
 */
using Assets.ElroRia.Millenium.Scripts.Network.Events;
using Com.Elroria.Millennium.Protobuf;
using Com.Elroria.Millennium.Protobuf.Commons;
using PELSALIA.Millennium.Network;
using PELSALIA.Millennium.Tasks;
using ElroRia.Millenium.Units.Data;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    [CreateAssetMenu(menuName = "ScriptableObjects/Tutorial/TutorialInstruction/PlayerStartTraining")]
    public class PlayerStartTrainingTutorialInstruction : TutorialInstruction
    {
        public WodIdAsset WodId;
        public int Id = 18;
        public int Amount = 100;
        public int Time = 1287;
        /// <summary>
        /// One event instance is kept and reused. Begin overwrites Units and IsFullList before each
        /// send.
        /// </summary>
        private ServerUnitsUpdatedEvent _serverUnitsUpdatedEventData = new ServerUnitsUpdatedEvent();

        public override void Begin()
        {
            _serverUnitsUpdatedEventData.Units = new System.Collections.Generic.List<Quantity>();
            _serverUnitsUpdatedEventData.IsFullList = false;
            EventsManager.SendEvent(_serverUnitsUpdatedEventData);

            // With the defaults this is task 18 for 100 units of WodId. Duration and time until
            // end are both 1287 seconds, so the task starts at full length.
            var taskEvent = new ServerUnitTasksUpdatedEvent().Set(new System.Collections.Generic.List<UnitTask>
                                   {
                                       new UnitTask(Id, WodId.Id, Amount, new TaskDuration { SecondsDuration = Time, SecondsUntilEnd = Time })
                                   }, ServerListCompleteState.ListIsComplete);
            EventsManager.SendEvent(taskEvent);

            End();
        }
    }
}
