/*
 * Confirm-step widget for alliance creation, showing a title, a hint and a confirm button. The
 * button stays disabled until a CreateAllianceValidationEvent reports valid input, and the hint
 * switches between the validator's error text and a success key. Clicking confirm closes the
 * active screen and opens a confirmation dialog. Confirming there sends a CreateAllianceEvent
 * built from the validator in the shared entry model.
 */
using PELSALIA.Millennium;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Alliance.Widgets.CreateAlliance
{
    public class FormAllianceEntry : Widget<CreateAllianceEntryParameters>
    {
        [UnityEngine.SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent Title;

        [UnityEngine.SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent Hint;

        [UnityEngine.SerializeField]
        [SlotConstrain(typeof(DefaultButtonWidget))]
        protected DefaultButtonSlotContent ConfirmButton;

        /// <summary>
        /// Its Key is shown in the hint whenever a validation event reports valid input.
        /// </summary>
        public LocalizationKey ValidationSuccessKey;

        protected override IPromise InitializeData()
        {
            // The action is assigned before spawning so the spawned button already carries the
            // click handler.
            ConfirmButton.Parameters.Action = OnButtonClicked;

            // The three spawns run together, and initialization completes once all of them have
            // resolved.
            return Promise.All(SpawnContentInLayout(Title, Title.Parameters)
                             , SpawnContentInLayout(ConfirmButton, ConfirmButton.Parameters)
                             , SpawnContentInLayout(Hint, Hint.Parameters));
        }

        public override void OnInitialized()
        {
            base.OnInitialized();

            // The button starts disabled whatever the validator's current state is; only a later
            // validation event can enable it.
            ConfirmButton.As<DefaultButtonWidget>().Interactable = false;
            Hint.As<LabelWidget>().SetText(Model.CreateAllianceValidator.CurrentError);
        }

        protected override void AddListeners()
        {
            this.Listeners()
                .Add<CreateAllianceValidationEvent>(OnCreateAllianceValidation);
        }

        protected override void RemoveListeners()
        {
            // RemoveAll drops every listener registered through this.Listeners(), not just the
            // validation listener.
            this.Listeners().RemoveAll();
        }

        private void OnCreateAllianceValidation(CreateAllianceValidationEvent eventData)
        {
            ConfirmButton.As<DefaultButtonWidget>().Interactable = eventData.IsValid;
            // Valid input shows the success key's text, and invalid input shows the error text
            // carried by the event itself.
            Hint.As<LabelWidget>().SetText(eventData.IsValid ? ValidationSuccessKey.Key : eventData.ErrorText);
        }
        
        private void OnButtonClicked()
        {
            // The active screen is closed before the confirmation dialog is opened.
            EventsManager.SendEvent<CloseActiveScreen>();

            var allianceSystem = Systems.Get<AllianceSystem>();

            // OnBuy is the confirm callback and the second callback is null; the cost flag and
            // cost come from AllianceSystem at click time.
            var parameters = new AllianceConsumableConfirmationDialogParameters(OnBuy, null,
                                                                                allianceSystem.IsAllianceCreationCostless, 
                                                                                allianceSystem.SecondAllianceCreationCost);

            var openDialog = new OpenDialog().Set(allianceSystem.AllianceHelper.AllianceCreationConfirmationDialog.AssetName, parameters);

            EventsManager.SendEvent(openDialog);
        }

        private void OnBuy()
        {
            // Fields are read when the dialog is confirmed, so they hold whatever the other
            // entries wrote into the shared validator up to then.
            var validator = Model.CreateAllianceValidator;

            EventsManager.SendEvent(new CreateAllianceEvent().Set(validator.Name, 
                                                                  validator.Description, 
                                                                  validator.IconWodId,
                                                                  validator.Language, 
                                                                  validator.Tag));
        }
    }
}
