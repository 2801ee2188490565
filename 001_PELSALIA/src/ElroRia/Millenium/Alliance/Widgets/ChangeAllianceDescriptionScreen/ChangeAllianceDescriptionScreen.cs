/*
 * Hosts the alliance description editor together with Save and Cancel buttons and the dialogs
 * around them. InitializeData passes a validator and OnDescriptionChanged to the description slot;
 * that callback enables the buttons and records whether closing would lose edits. Save sends the
 * validator's current description for the player's alliance. When a ChangedAlliancePropertiesEvent
 * arrives, a confirmation dialog is shown whose action closes the active screen. Cancel, and a
 * Close with pending edits, ask for confirmation before calling ResetDescription on the
 * description widget.
 */
using PELSALIA.Millennium;
using ElroRia.Millenium.Alliance.Widgets.CreateAlliance;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Alliance.Widgets.ChangeAllianceDescriptionScreen
{
    public class ChangeAllianceDescriptionScreen : ScreenWidget<ScreenParameters>
    {
        [SerializeField]
        [SlotConstrain(typeof(ScreenTitleBarBase))]
        protected SlotContent TitleBar;
        [SerializeField]
        [SlotConstrain(typeof(SectionTitle))] protected SectionTitleSlotContent SectionTitle;
        [SerializeField]
        [SlotConstrain(typeof(InformationWidget))] protected InformationSlotContent Information;
        [SerializeField]
        [SlotConstrain(typeof(AllianceDescriptionSwipe))] protected SlotContent Description;
        [SerializeField]
        [SlotConstrain(typeof(DefaultButtonWidget))] protected DefaultButtonSlotContent Save;
        [SerializeField]
        [SlotConstrain(typeof(DefaultButtonWidget))] protected DefaultButtonSlotContent Cancel;

        [SerializeField] private AssetReference _confirmationDialog;
        [SerializeField] private AssetReference _confirmationYesNoDialog;
        [SerializeField] private LocalizationKey _dialogResetDescription;
        [SerializeField] private LocalizationKey _dialogResetTitle;
        [SerializeField] private LocalizationKey _dialogSaveTitle;
        [SerializeField] private LocalizationKey _dialogSaveDescription;

        /// <summary>
        /// Set from the textChanged flag of OnDescriptionChanged; when true, Close asks before
        /// discarding.
        /// </summary>
        private bool _loseChangesOnClose = false;
        /// <summary>
        /// Given to the description slot through the entry parameters; OnSave sends its Description
        /// as it stands when clicked.
        /// </summary>
        private CreateAllianceValidator _allianceValidator = new CreateAllianceValidator();
        
        protected override IPromise InitializeData()
        {
            var descriptionInfo = new CreateAllianceEntryParameters(
                _allianceValidator,
                string.Empty,
                OnDescriptionChanged
            );

            Cancel.Parameters.Action = OnCancel;
            Save.Parameters.Action = OnSave;
            
            // Both buttons start disabled until OnDescriptionChanged reports an edit or a template
            // that can be saved.
            Cancel.Parameters.Enabled = false;
            Save.Parameters.Enabled = false;

            // The slots are spawned one after another in this order, with the base initialization
            // last.
            return Promise.Sequence(
                () => SpawnContentInLayout(TitleBar, new StringParameters()),
                () => SpawnContentInLayout(SectionTitle, SectionTitle.Parameters),
                () => SpawnContentInLayout(Information, Information.Parameters),
                () => SpawnContentInLayout(Description, descriptionInfo),
                () => SpawnContentInLayout(Cancel, Cancel.Parameters),
                () => SpawnContentInLayout(Save, Save.Parameters),
                () => base.InitializeData());
        }

        protected override void AddListeners()
        {
            base.AddListeners();
            this.Listeners().Add<ChangedAlliancePropertiesEvent>(OnChangedAlliancePropertiesEvent);
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();
            // Clears every listener registered through this.Listeners(), including the
            // ChangedAlliancePropertiesEvent handler added in AddListeners.
            this.Listeners().RemoveAll();
        }

        public override void Dispose()
        {
            _loseChangesOnClose = false;
            base.Dispose();
        }

        private void OnCancel()
        {
            EventsManager.SendEvent(new OpenDialog().Set(_confirmationYesNoDialog.AssetName,
                new DialogWithDynamicLabelParameters(_dialogResetDescription.Text(),
                    _dialogResetTitle.Text(), () =>
                    {
                        // The Description slot is constrained to AllianceDescriptionSwipe but is
                        // cast here to the input-field subclass, which owns ResetDescription.
                        Description.As<AllianceDescriptionInputField>().ResetDescription();
                    })
            ));
        }

        private void OnSave()
        {
            EventsManager.SendEvent(new ChangeAllianceDescriptionEvent().Set(Systems.Get<AllianceSystem>().PlayerAlliance.AllianceId, 
                _allianceValidator.Description));
        }

        private void OnChangedAlliancePropertiesEvent(ChangedAlliancePropertiesEvent eventData)
        {
            EventsManager.SendEvent(new OpenDialog().Set(_confirmationDialog.AssetName,
                new DialogWithDynamicLabelParameters(_dialogSaveDescription.Text(), 
                    _dialogSaveTitle.Text(), () => 
                    {
                        EventsManager.SendEvent<CloseActiveScreen>(null);
                    })
            ));
        }

        /// <summary>
        /// For example, switching to a template with no edit sends (false, true): Cancel is
        /// disabled, Save is enabled, and closing will not prompt.
        /// </summary>
        private void OnDescriptionChanged(bool textChanged, bool isSaveVisible)
        {
            Cancel.As<DefaultButtonWidget>().Interactable = textChanged;
            Save.As<DefaultButtonWidget>().Interactable = isSaveVisible;
            _loseChangesOnClose = textChanged;
        }

        public override void Close()
        {
            if (_loseChangesOnClose)
            {
                // The dialog gets two actions: OnSave, which does not close the screen here, and
                // one that discards the edit and then closes.
                EventsManager.SendEvent(new OpenDialog().Set(_confirmationYesNoDialog.AssetName,
                    new DialogWithDynamicLabelParameters(_dialogResetDescription.Text(),
                        _dialogResetTitle.Text(), OnSave, () =>
                        {
                            Description.As<AllianceDescriptionInputField>().ResetDescription();
                            base.Close();
                        })
                ));
            }
            else
            {
                base.Close();
            }
        }
    }
}
