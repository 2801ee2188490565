/*
 * Asks the server to skip the remaining time of the unit-revival task, paying with consumables or
 * hard currency, and applies the reply. The profile's hospital task is updated first, then
 * inventory, stats, hospitalized units and base units are published in that order. An error reply
 * opens a dialog and throws before anything changes.
 */
using System.Collections.Generic;
using Assets.ElroRia.Millenium.Scripts.Network.Events;
using Com.Elroria.Millennium.Protobuf.Military;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Millennium.Stats;
using PelsaliaRequestId = PELSALIA.Millennium.Network.PelsaliaRequestId;
using PELSALIA.Millennium;
using PELSALIA.Millennium.Network;
using PELSALIA.Millennium.Tasks;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Events;
using ElroRia.Moonshots.Millenium.Network;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Network.Commands
{
    public class UnitsRevivalTimeSkipCommand : ClientServerCommand<UnitsRevivalTimeSkipRequest, UnitsRevivalTimeSkipResponse>
    {
        public readonly PlayerData PlayerProfile;

        public UnitsRevivalTimeSkipCommand(PlayerData playerProfile, List<QuantityItemWod> consumablesToUse, bool useHardCurrency, bool purchaseAndUse) : base(PelsaliaRequestId.UNIT_REVIVAL_TIME_SKIP)
        {
            Request.BaseId = Systems.Get<AccountSystem>().BaseId;
            // Consumables are converted through the list extension, with no null check here as the
            // other time-skip commands have.
            Request.ConsumablesToUse = consumablesToUse.CreateProtoQuantityFromQuantityWodList();
            Request.UseHardCurrency = useHardCurrency;
            Request.PurchaseAndUse = purchaseAndUse;
            PlayerProfile = playerProfile;
        }

        public override void ProcessResponse(UnitsRevivalTimeSkipResponse response)
        {
            if (response.Error != null)
            {
                CommandsUtils.OpenErrorDialog(response.Error);
                throw new CommandException(response.Error, MessageId);
            }

            // A missing task is passed to the profile as null rather than as a list holding null.
            PlayerProfile.UpdateHospitalTask(response.HospitalsTask != null ? new List<HospitalsTask> {response.HospitalsTask} : null);

            // The inventory event is sent unconditionally, unlike the other time-skip commands,
            // which check ItemList first.
            EventsManager.SendEvent(new ServerInventoryUpdatedEvent().Set(response.ItemList));
            EventsManager.SendEvent(new ServerStatsUpdatedEvent().Set(response.StatList.ToValueStatList()));
            // Sent after the profile update so it carries the hospital task from this reply.
            EventsManager.SendEvent(new ServerHospitalizedUnitsUpdatedEvent().Set(response.HospitalizedUnitsList, PlayerProfile.HospitalTask));
            EventsManager.SendEvent(new ServerUnitsUpdatedEvent().Set(response.UnitsQuantity, ServerListCompleteState.ListIsPartial));
        }
    }
}
