/*
 * Shows the vault building's icon, information button, description and a level label built from
 * the current and maximum vault level. The label is formatted from the vault system once during
 * initialization and again on each vault upgrade event. Listeners are registered and cleared
 * through the widget's listener hooks.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium {
    public class VaultBuildingHeader : Widget<WidgetParameters> {
        [SlotConstrain(typeof(ImageWidget))]
        [SerializeField]
        protected ImageSlotContent Icon;

        [SlotConstrain(typeof(InformationButton))]
        [SerializeField]
        protected InformationButtonSlotContent InformationButton;

        [SlotConstrain(typeof(LabelWidget))]
        [SerializeField]
        protected LabelSlotContent LevelText;

        [SlotConstrain(typeof(LabelWidget))]
        [SerializeField]
        protected LabelSlotContent Description;

        protected override IPromise InitializeData() {
            var vaultSystem = Systems.Get<VaultSystem>();
            // The text is formatted before the label is spawned, so the spawned label gets it.
            // With level 3 of 10, the localized string receives 3 and 10 as its arguments.
            LevelText.Parameters.LocalizedText = LocalizationKeyExtensions.Text(LevelText.Parameters.LocId,
                vaultSystem.CurrentVaultLevel, vaultSystem.MaxVaultLevel);
            
            return Promise.All(
                SpawnContentInLayout(Icon, Icon.Parameters),
                SpawnContentInLayout(InformationButton, InformationButton.Parameters),
                SpawnContentInLayout(LevelText, LevelText.Parameters),
                SpawnContentInLayout(Description, Description.Parameters));
        }

        protected override void AddListeners() {
            this.Listeners().Add<VaultUpgradedEvent>(OnVaultUpgradedEvent);
            base.AddListeners();
        }

        protected override void RemoveListeners() {
            // Clears every listener added through this.Listeners(), including the upgrade handler.
            this.Listeners().RemoveAll();
            base.RemoveListeners();
        }

        void OnVaultUpgradedEvent(VaultUpgradedEvent eventData) {
            var vaultSystem = Systems.Get<VaultSystem>();
            // Levels are read again from the system when the event arrives, so the label does not
            // depend on any data carried by the event.
            LevelText.As<LabelWidget>().SetTextRaw(LocalizationKeyExtensions.Text(LevelText.Parameters.LocId,
                vaultSystem.CurrentVaultLevel, vaultSystem.MaxVaultLevel));
        }
    }
}
