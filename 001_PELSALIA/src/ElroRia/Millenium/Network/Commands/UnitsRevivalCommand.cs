/*
 * Sends a unit-revival request for a list of unit quantities, instant or timed, and applies the
 * reply to the given player profile and to client events. On success it publishes stats, stores
 * the returned hospital task in the profile, publishes a hospital update, then publishes the
 * changed base units. An error throws without a dialog.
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
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Network.Commands
{
    public class UnitsRevivalCommand : ClientServerCommand<UnitsRevivalRequest, UnitsRevivalResponse>
    {
        public readonly PlayerData PlayerProfile;

        public UnitsRevivalCommand(PlayerData playerProfile, List<QuantityItemWod> unitsToRevive, bool isInstant) : base(PelsaliaRequestId.UNIT_REVIVAL)
        {
            Request.BaseId = Systems.Get<AccountSystem>().BaseId;
            Request.UnitsToRevive = unitsToRevive.CreateProtoQuantityFromQuantityWodList();
            Request.IsInstant = isInstant;
            PlayerProfile = playerProfile;
        }

        public override void ProcessResponse(UnitsRevivalResponse response)
        {
            if (response.Error == null)
            {
                // Stats come from UpdatedStats here, not from a StatList field as in the other
                // commands.
                EventsManager.SendEvent(new ServerStatsUpdatedEvent().Set(response.UpdatedStats.ToValueStatList()));
                // The profile's hospital task is replaced before the event below reads
                // PlayerProfile.HospitalTask.
                PlayerProfile.UpdateHospitalTask(new List<HospitalsTask> {response.HospitalsTask});
                // Only an instant revival sends the hospitalized unit list; a timed one sends null
                // with just the task.
                EventsManager.SendEvent(response.IsInstant
                    ? new ServerHospitalizedUnitsUpdatedEvent().Set(response.HospitalizedUnitsList, PlayerProfile.HospitalTask)
                    : new ServerHospitalizedUnitsUpdatedEvent().Set(null, PlayerProfile.HospitalTask));

                // Revived units are published as a partial update of base units.
                EventsManager.SendEvent(new ServerUnitsUpdatedEvent().Set(response.UpdatedBaseUnits, ServerListCompleteState.ListIsPartial));
            }
            else
            {
                throw new CommandException(response.Error, MessageId);
            }
        }
    }
}
