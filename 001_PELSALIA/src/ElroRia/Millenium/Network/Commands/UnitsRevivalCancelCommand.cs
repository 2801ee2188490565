/*
 * Asks the server to cancel the current base's unit-revival task and mirrors the result in the
 * given player profile. A confirmed cancellation clears the profile's hospital task and publishes
 * a hospital update; stats are published on every successful reply. An error throws without
 * opening a dialog.
 */
using Assets.ElroRia.Millenium.Scripts.Network.Events;
using Com.Elroria.Millennium.Protobuf.Military;
using ElroRia.Millennium.Stats;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using PelsaliaRequestId = PELSALIA.Millennium.Network.PelsaliaRequestId;
using PELSALIA.Millennium;
using PELSALIA.Millennium.Network;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Network.Commands
{
    public class UnitsRevivalCancelCommand : ClientServerCommand<UnitsRevivalCancelRequest, UnitsRevivalCancelResponse>
    {
        /// <summary>
        /// Public so the profile this command changes can be read by whoever holds the command.
        /// </summary>
        public readonly PlayerData PlayerProfile;

        public UnitsRevivalCancelCommand(PlayerData playerProfile) : base(PelsaliaRequestId.UNIT_REVIVAL_CANCEL)
        {
            Request.BaseId = Systems.Get<AccountSystem>().BaseId;

            PlayerProfile = playerProfile;
        }

        public override void ProcessResponse(UnitsRevivalCancelResponse response)
        {
            if (response.Error == null)
            {
                if (response.IsCanceled)
                {
                    // The profile is updated first so the event below carries the task state after
                    // cancellation.
                    PlayerProfile.CancelHospitalTask();
                    // Null is passed for the hospitalized unit list, so only the hospital task is
                    // refreshed.
                    EventsManager.SendEvent(new ServerHospitalizedUnitsUpdatedEvent().Set(null, PlayerProfile.HospitalTask));
                }

                EventsManager.SendEvent(new ServerStatsUpdatedEvent().Set(response.StatList.ToValueStatList()));
            }
            else
            {
                // No error dialog is opened here, unlike most sibling commands; only the exception
                // is thrown.
                throw new CommandException(response.Error, MessageId);
            }
        }
    }
}
