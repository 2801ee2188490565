/*
 * Shows a dialog that asks for a new email and password through an embedded
 * PlayerRegisterAccountContent and sends them in an UpdateEmailEvent. The affirmative button
 * starts disabled. It is enabled only while the content reports valid input through
 * OnValidateInput. Tapping it only sends the request, and the base affirmative handling runs
 * later, when an EmailUpdatedEvent arrives.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class PlayerChangeEmailDialog : DialogWidget<DialogParameters>
    {
        [SlotConstrain(typeof(PlayerRegisterAccountContent))] [SerializeField]
        protected SlotContent Content;
        [SerializeField] protected LocalizationKey ChangeEmailDialogDesc;

        protected override IPromise InitializeData()
        {
            return base.InitializeData()
                .ThenSequence(
                    () => SpawnContentInLayout(this.Content, new PlayerRegisterAccountContentParameters
                    {
                        OnValidateInput = OnValidateInput,
                        MessageKey = ChangeEmailDialogDesc
                    }));
        }

        protected override void AddListeners()
        {
            base.AddListeners();
            this.Listeners().Add<EmailUpdatedEvent>(OnEmailUpdatedEvent);
        }

        public override void OnInitialized()
        {
            base.OnInitialized();
            this.ActionBar.As<DialogActionBar>().AffirmativeButton.Interactable = false;
        }

        protected override void OnAffirmative()
        {
            // Email and Password are read from the content, and each is an empty string unless its
            // last edit passed validation, which the enabled state of the button reflects.
            EventsManager.SendEvent(
                new UpdateEmailEvent(this.Content.As<PlayerRegisterAccountContent>().Email,
                    this.Content.As<PlayerRegisterAccountContent>().Password));
        }

        private void OnValidateInput(bool isValid)
        {
            this.ActionBar.As<DialogActionBar>().AffirmativeButton.Interactable = isValid;
        }

        private void OnEmailUpdatedEvent(EmailUpdatedEvent eventData)
        {
            base.OnAffirmative();
        }
    }
}
