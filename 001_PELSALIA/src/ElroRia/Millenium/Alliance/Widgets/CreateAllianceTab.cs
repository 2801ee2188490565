/*
 * Tab hosting the alliance creation form. Each data initialization creates a fresh
 * CreateAllianceValidator and hands it, wrapped in one CreateAllianceEntryParameters object, to
 * the name, tag, symbol, language and description entries, which therefore share one state. The
 * form button stays disabled until a validation event reports valid input. Pressing it opens a
 * confirmation dialog whose confirm callback sends a CreateAllianceEvent from the validator's
 * fields. A CreatedAllianceEvent closes the active screen, while a ServerCreateAllianceError
 * refreshes the name and tag inputs.
 */
using ElroRia.Millenium.Alliance.Widgets.CreateAlliance;
using ElroRia.Moonshots.Shared;
using PELSALIA.Millennium;
using System;

namespace ElroRia.Millenium.Alliance.Widgets
{
    public class CreateAllianceTab : TabWidget<ScreenParameters>
    {
        [UnityEngine.SerializeField]
        [SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent Background;

        [UnityEngine.SerializeField]
        [SlotConstrain(typeof(ChooseAllianceNameEntry))]
        protected SlotContent ChooseAllianceNameEntry;

        [UnityEngine.SerializeField]
        [SlotConstrain(typeof(ChooseAllianceTagEntry))]
        protected SlotContent ChooseAllianceTagEntry;

        [UnityEngine.SerializeField]
        [SlotConstrain(typeof(ChooseAllianceSymbolEntry))]
        protected SlotContent ChooseAllianceSymbolEntry;

        [UnityEngine.SerializeField]
        [SlotConstrain(typeof(ChooseAllianceLanguageEntry))]
        protected SlotContent ChooseAllianceLanguageEntry;

        [UnityEngine.SerializeField]
        [SlotConstrain(typeof(SetAllianceDescriptionEntry))]
        protected SlotContent SetAllianceDescriptionEntry;

        [UnityEngine.SerializeField]
        [SlotConstrain(typeof(DefaultButtonWidget))]
        protected DefaultButtonSlotContent FormAllianceButton;

        /// <summary>
        /// This is replaced on every InitializeData, so values entered before a reinitialization
        /// are not kept.
        /// </summary>
        private CreateAllianceValidator _createAllianceValidator;

        protected override IPromise InitializeData()
        {
            _createAllianceValidator = new CreateAllianceValidator();
            // One parameter object is passed to all five entries, so they read and write the same
            // validator.
            var parameters = new CreateAllianceEntryParameters(_createAllianceValidator);

            FormAllianceButton.Parameters.Action = OnButtonClicked;

            // Sequence takes lambdas so that each spawn starts only after the previous one
            // resolved: background first, then the entries in layout order, then the button.
            return Promise.Sequence(() => SpawnContentInLayout(Background, Background.Parameters),
                                    () => SpawnContentInLayout(ChooseAllianceNameEntry, parameters),
                                    () => SpawnContentInLayout(ChooseAllianceTagEntry, parameters),
                                    () => SpawnContentInLayout(ChooseAllianceSymbolEntry, parameters),
                                    () => SpawnContentInLayout(ChooseAllianceLanguageEntry, parameters),
                                    () => SpawnContentInLayout(SetAllianceDescriptionEntry, parameters),
                                    () => SpawnContentInLayout(FormAllianceButton, FormAllianceButton.Parameters));
        }

        public override void OnInitialized()
        {
            base.OnInitialized();
            // The button is disabled at start and enabled only by OnCreateAllianceValidation.
            FormAllianceButton.As<DefaultButtonWidget>().Interactable = false;
        }

        protected override void AddListeners()
        {
            // Base listeners are added first, then this tab's three event handlers.
            base.AddListeners();

            this.Listeners()
                .Add<CreateAllianceValidationEvent>(OnCreateAllianceValidation)
                .Add<ServerCreateAllianceError>(OnServerCreateAllianceError)
                .Add<CreatedAllianceEvent>(OnCreatedAllianceEvent);
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();

            // After the base removal, RemoveAll clears every listener registered through
            // this.Listeners().
            this.Listeners().RemoveAll();
        }

        private void OnCreateAllianceValidation(CreateAllianceValidationEvent eventData)
        {
            FormAllianceButton.As<DefaultButtonWidget>().Interactable = eventData.IsValid;
        }

        private void OnButtonClicked()
        {
            var allianceSystem = Systems.Get<AllianceSystem>();

            // The screen is not closed here; it closes only when CreatedAllianceEvent arrives, so
            // the form stays open after a server error.
            var parameters = new AllianceConsumableConfirmationDialogParameters(OnBuy, null,
                                                                                allianceSystem.IsAllianceCreationCostless,
                                                                                allianceSystem.SecondAllianceCreationCost);

            var openDialog = new OpenDialog().Set(allianceSystem.AllianceHelper.AllianceCreationConfirmationDialog.AssetName, parameters);

            EventsManager.SendEvent(openDialog);
        }

        private void OnBuy()
        {
            // The validator is read at confirm time, so the event carries the values present when
            // the dialog was confirmed.
            var validator = _createAllianceValidator;

            EventsManager.SendEvent(new CreateAllianceEvent().Set(validator.Name, 
                                                                  validator.Description, 
                                                                  validator.IconWodId, 
                                                                  validator.Language, 
                                                                  validator.Tag));
        }

        private void OnCreatedAllianceEvent(CreatedAllianceEvent eventData)
        {
            EventsManager.SendEvent<CloseActiveScreen>();
        }

        private void OnServerCreateAllianceError(ServerCreateAllianceError eventData)
        {
            // FocusListItem gets no item and index -1, then only the name and tag inputs are
            // refreshed; the symbol, language and description entries keep their state.
            FocusListItem(null, -1);

            ChooseAllianceNameEntry.As<ChooseAllianceNameEntry>().RefreshInput();
            ChooseAllianceTagEntry.As<ChooseAllianceTagEntry>().RefreshInput();
        }
    }
}
