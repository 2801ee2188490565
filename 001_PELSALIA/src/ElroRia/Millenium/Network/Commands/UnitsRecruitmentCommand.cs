/*
 * Sends a unit-training request for the current base, either instant or timed, and publishes the
 * outcome. Stats are published first for every successful reply. An instant reply adds a
 * completion notification and a unit-count update; a timed reply publishes the new training task.
 * The requested quantity is kept for the notification's count.
 */
using System.Collections.Generic;
using Assets.ElroRia.Millenium.Scripts.Network.Events;
using Com.Elroria.Millennium.Protobuf.Commons;
using Com.Elroria.Millennium.Protobuf.Military;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Millennium.Stats;
using PELSALIA.Millennium;
using PELSALIA.Millennium.Tasks;
using PELSALIA.Millennium.Network;
using ElroRia.Millenium.Units.Data;
using PelsaliaRequestId = PELSALIA.Millennium.Network.PelsaliaRequestId;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Notifications;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Network.Commands
{
    public class UnitsRecruitmentCommand : ClientServerCommand<UnitsRecruitmentRequest, UnitsRecruitmentResponse>
    {
        private QuantityItemWod _quantity;

        /// <summary>
        /// isInstant defaults to false, so callers that omit it start a timed training task.
        /// </summary>
        public UnitsRecruitmentCommand(QuantityItemWod quantity, bool isInstant = false) : base(PelsaliaRequestId.UNIT_TRAINING)
        {
            _quantity = quantity;
            Request.BaseId = Systems.Get<AccountSystem>().BaseId;
            // The protobuf quantity is built inline from the whole-number amount and id instead of
            // through ToProtobufQuantity.
            Request.Quantity = new Quantity {Amount = quantity.IntegerQuantity, WodId = quantity.Id};
            Request.IsInstant = isInstant;
        }

        public override void ProcessResponse(UnitsRecruitmentResponse response)
        {
            if (response.Error != null)
            {
                CommandsUtils.OpenErrorDialog(response.Error);
                throw new CommandException(response.Error, MessageId);
            }

            // Unlike the trap construction command, stats are sent before the branch rather than
            // after it.
            EventsManager.SendEvent(new ServerStatsUpdatedEvent().Set(response.StatList.ToValueStatList()));

            if (response.IsInstant)
            {
                UnitsSystem unitsSystem = Systems.Get<UnitsSystem>();
                // The unit name is localized through LocalizationSystem from the raw name, where
                // the trap path asks TrapsSystem for a localized name directly.
                string localizedUnitName = Systems.Get<LocalizationSystem>().Text(unitsSystem.GetName(response.Quantity.WodId));
                string localizedUnitIcon = unitsSystem.GetIcon(response.Quantity.WodId);

                // The count comes from the stored request's Quantity, not from the response, so
                // the notification shows what was requested.
                EventsManager.SendEvent(new NotificationEvent(localizedUnitIcon, unitsSystem.NotificationUnitsTrainingComplete.Id, _quantity.Quantity, localizedUnitName));
                EventsManager.SendEvent(new ServerUnitsUpdatedEvent().Set( new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>{response.Quantity}, ServerListCompleteState.ListIsPartial));
            }
            else
            {
                // A timed reply carries a task instead of a quantity; it is parsed and published
                // as a one-task partial update.
                UnitTask task = response.UnitsTask.Parse();
                EventsManager.SendEvent(
                    new ServerUnitTasksUpdatedEvent().Set(new List<UnitTask> {task}, ServerListCompleteState.ListIsPartial)
                );
            }
        }
    }
}
