/*
 * Reuses the rename dialog to edit the profile status message. The input starts with the current
 * status, submitting sends a status change request event, and the response goes through
 * ShowErrorMessage.
 */
using Com.Elroria.Millennium.Protobuf;
using PELSALIA.Millennium;
using ElroRia.Millenium.PlayerName.Events;
using ElroRia.Millenium.PlayerProfile;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Account.Widgets
{
    public class PlayerStatusChangeDialog : PlayerRenameDialog
    {
        protected override string InitialString => Systems.Get<PlayerProfileSystem>().CurrentStatusMessage;

        protected override void OnAffirmative()
        {
            this.Listeners()
                .Add<ProfileStatusChangeResponseEvent>(OnStatusChangeResponseEvent);

            EventsManager.SendEvent(new ProfileStatusChangeRequestEvent(ChangedName));
        }
        
        private void OnStatusChangeResponseEvent(ProfileStatusChangeResponseEvent eventData)
        {
            ShowErrorMessage(eventData.Error);

            // Only a successful response also broadcasts completion, carrying the status message
            // returned in the response.
            if (eventData.Error is null)
            {
                EventsManager.SendEvent(new ProfileStatusChangeCompleteEvent(eventData.StatusMessage));
            }
        }
    }
}
