/*
 * Asks the server to cancel one trap-construction task on the current account's base and, when the
 * server confirms, tells the rest of the client through EventsManager. The constructor stores the
 * task id and fills the base id, and ProcessResponse handles the reply. An error reply opens an
 * error dialog and then throws CommandException.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Military;
using PELSALIA.Millennium;
using PELSALIA.Millennium.Network;
using PELSALIA.Millennium.Tasks;
using ElroRia.Millennium.Stats;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;

namespace Assets.ElroRia.Millenium.Scripts.Network.Commands
{
    public class TrapsConstructionCancelCommand : ClientServerCommand<TrapsConstructionCancelRequest, TrapsConstructionCancelResponse>
    {
        /// <summary>
        /// Kept because the removal event is built from it after the reply arrives.
        /// </summary>
        private readonly long _taskId;

        public TrapsConstructionCancelCommand(long taskId) : base(58)
        {
            _taskId = taskId;

            // Read from AccountSystem when the command is built, so the request targets whichever
            // base is current at that moment.
            Request.BaseId = Systems.Get<AccountSystem>().BaseId;
        }

        public override void ProcessResponse(TrapsConstructionCancelResponse response)
        {
            if (response.Error != null)
            {
                // The dialog opens before the throw, so the player sees the error even though the
                // exception ends processing; no events are sent on this path.
                CommandsUtils.OpenErrorDialog(response.Error);
                throw new CommandException(response.Error, MessageId);
            }

            // A reply with no error but IsCanceled false sends nothing and leaves client state as
            // it was.
            if (response.IsCanceled)
            {
                EventsManager.SendEvent(new ServerStatsUpdatedEvent().Set(response.StatList.ToValueStatList()));
                // The removal event carries a one-element list holding only this command's task
                // id, tagged as a cancellation.
                EventsManager.SendEvent(new ServerTrapTasksRemovedEvent().Set(new List<long>()
                {
                    _taskId
                }, TaskTerminationReason.TaskCancelled));
            }
        }

        public override void ProcessMockResponse()
        {
        }
    }
}
