/*
 * Lets the player enter an alliance name and tag, and either finish alliance creation or, for an
 * existing alliance, pay for a rename. Whether the screen is in creation mode is read live from
 * whether the player has an alliance. In creation mode the confirm button follows
 * CreateAllianceValidationEvent, and confirming just closes the screen. Otherwise the validator's
 * name and tag callbacks drive the button, and confirming opens a cost dialog whose action uses
 * the rename consumable. A ChangedAlliancePropertiesEvent refreshes both inputs and shows the new
 * tag and name in a confirmation dialog.
 */
using PELSALIA.Millennium;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Millenium.Consumables.Handlers;
using ElroRia.Moonshots.Millenium.Consumables.Metadata;
using ElroRia.Millenium.Alliance.Widgets.CreateAlliance;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Alliance.Widgets.ChangeAllianceNameTag
{
    public class ChangeAllianceNameTagScreen : ScreenWidget<ScreenParameters>
    {
        [SerializeField]
        [SlotConstrain(typeof(ScreenTitleBarBase))] protected SlotContent TitleBar;
        [SerializeField]
        [SlotConstrain(typeof(ImageWidget))] protected ImageSlotContent Background;
        [SerializeField]
        [SlotConstrain(typeof(ChooseAllianceNameEntry))] protected SlotContent ChooseAllianceNameEntry;
        [SerializeField]
        [SlotConstrain(typeof(ChooseAllianceTagEntry))] protected SlotContent ChooseAllianceTagEntry;
        [SerializeField]
        [SlotConstrain(typeof(DefaultButtonWidget))] protected DefaultButtonSlotContent ConfirmButton;

        [SerializeField] private LocalizationKey _sectionTitle;
        [SerializeField] private LocalizationKey _confirmationDialogLocaKey;
        [SerializeField] private LocalizationKey _genericNameAndTagLocaKey;
        [SerializeField] private AssetReference _confirmationDialog;
        [SerializeField] private AssetReference _informationDialog;

        private CreateAllianceValidator _allianceValidator = new CreateAllianceValidator();
        /// <summary>
        /// Latest results from the validator's name and tag callbacks; both start false.
        /// </summary>
        private bool _isValidName;
        private bool _isValidTag;

        private bool IsAllianceCreation => Systems.Get<AllianceSystem>().PlayerAlliance == null;

        protected override IPromise InitializeData()
        {
            // One parameters object, and so one validator, is given to both the name entry and the
            // tag entry.
            var allianceNameTagInfo = new CreateAllianceEntryParameters(_allianceValidator);

            // Validity callbacks are hooked only for an existing alliance; Dispose unhooks them
            // under the same check.
            if (IsAllianceCreation == false)
            {
                _allianceValidator.AllianceNameValid = OnValidName;
                _allianceValidator.AllianceTagValid = OnValidTag;
            }

            ConfirmButton.Parameters.Action = OnConfirm;
            ConfirmButton.Parameters.Enabled = false;
            
            // Base initialization runs first here, before any slot is spawned.
            return Promise.Sequence(
                () => base.InitializeData(),
                () => SpawnContentInLayout(Background, Background.Parameters),
                () => SpawnContentInLayout(TitleBar, new StringParameters(_sectionTitle != null ? _sectionTitle.Key : "Change Name")),
                () => SpawnContentInLayout(ChooseAllianceNameEntry, allianceNameTagInfo),
                () => SpawnContentInLayout(ChooseAllianceTagEntry, allianceNameTagInfo),
                () => SpawnContentInLayout(ConfirmButton, ConfirmButton.Parameters)).WaitFrames(2);
        }

        protected override void AddListeners()
        {
            base.AddListeners();
            this.Listeners()
                .Add<CreateAllianceValidationEvent>(OnCreateAllianceValidationEvent)
                .Add<ChangedAlliancePropertiesEvent>(OnChangedAlliancePropertiesEvent);
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();
            this.Listeners().RemoveAll();
        }

        private void OnConfirm()
        {
            if (IsAllianceCreation)
            {
                EventsManager.SendEvent<CloseActiveScreen>(new CloseActiveScreen());
            }
            else
            {
                bool replace;
                // The replace flag and the cost both come from the consumables system and are
                // passed unchanged to the confirmation dialog.
                int consumableCost = Systems.Get<ConsumablesSystem>()
                    .GetCostIfNotInInventory(ConsumableType.RenameAlliance, out replace);

                var parameters = new AllianceChangeNameTagConfirmationDialogParameters(
                    _allianceValidator.Name,
                    _allianceValidator.Tag,
                    OnChangeNameTag,
                    null,
                    replace,
                    consumableCost);

                EventsManager.SendEvent(new OpenDialog().Set(_informationDialog.AssetName, parameters, false));
            }
        }

        private void OnChangeNameTag()
        {
            var allianceId = Systems.Get<AllianceSystem>().AllianceId;
            var renameNameAllianceHandler = Systems.Get<ConsumablesSystem>().GetHandler<ConsumableRenameAllianceHandler>();
            // The handler takes the tag before the name, the reverse of the order used for the
            // dialog parameters.
            renameNameAllianceHandler.UseAllianceRenameConsumable(allianceId, _allianceValidator.Tag,
                _allianceValidator.Name);
        }

        private void OnCreateAllianceValidationEvent(CreateAllianceValidationEvent eventData)
        {
            if (IsAllianceCreation)
            {
                // Only creation mode uses this event; an existing alliance relies on OnValidName
                // and OnValidTag instead.
                ConfirmButton.As<DefaultButtonWidget>().Interactable = eventData.IsValid;
            }
        }

        private void OnChangedAlliancePropertiesEvent(ChangedAlliancePropertiesEvent eventData)
        {
            ChooseAllianceTagEntry.As<ChooseAllianceTagEntry>().RefreshInput();
            ChooseAllianceNameEntry.As<ChooseAllianceNameEntry>().RefreshInput();

            // The localized text receives the tag first and the name second.
            string allianceNameTag = _genericNameAndTagLocaKey.Text(eventData.UpdatedAlliance.AllianceTag, eventData.UpdatedAlliance.AllianceName);

            EventsManager.SendEvent(new OpenDialog().Set(_confirmationDialog.AssetName,
                new DialogWithDynamicLabelParameters(_confirmationDialogLocaKey.Text(allianceNameTag),
                    string.Empty, OnChangeConfirmed)
            ));
        }

        private void OnChangeConfirmed()
        {
        }

        private void OnValidName(bool isValid)
        {
            _isValidName = isValid;
            // Either field being valid is enough: a valid name with an invalid tag still enables
            // confirming, and only both invalid disables it.
            ConfirmButton.As<DefaultButtonWidget>().Interactable = _isValidName || _isValidTag;
        }

        private void OnValidTag(bool isValid)
        {
            _isValidTag = isValid;
            ConfirmButton.As<DefaultButtonWidget>().Interactable = _isValidName || _isValidTag;
        }

        public override void Dispose()
        {
            // IsAllianceCreation is evaluated again here, so this check follows the alliance state
            // at disposal rather than at initialization.
            if (IsAllianceCreation == false)
            {
                _allianceValidator.AllianceNameValid = null;
                _allianceValidator.AllianceTagValid = null;
            }
            base.Dispose();
        }
    }
}
