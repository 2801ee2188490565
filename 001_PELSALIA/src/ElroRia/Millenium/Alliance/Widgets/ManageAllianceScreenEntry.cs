/*
 * A list entry for one management category. It labels itself with the handler's localized title
 * for the model's CategoryType and wires its button to run that category's action. The label,
 * button and checkmark are spawned together.
 */
using PELSALIA.Millennium;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Alliance.Widgets
{
    public class ManageAllianceScreenEntry : ListEntry<ManageAllianceScreenEntryParameters>
    {
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent Title;
        [SerializeField, SlotConstrain(typeof(DefaultButtonWidget))]
        protected DefaultButtonSlotContent Button;
        [SerializeField, SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent CheckmarkIcon;

        protected override IPromise InitializeData()
        {
            // Assigned before the button spawns with these parameters.
            Button.Parameters.Action = OnEntryButton;
            Title.Parameters.LocalizedText = Systems.Get<AllianceSystem>().AllianceManageHandler.GetLocalizedManageAllianceScreenTitle(Model.CategoryType);
            return Promise.All(SpawnContentInLayout(Title, Title.Parameters),
                               SpawnContentInLayout(Button, Button.Parameters),
                               SpawnContentInLayout(CheckmarkIcon, CheckmarkIcon.Parameters));
        }

        private void OnEntryButton()
        {
            Systems.Get<AllianceSystem>().AllianceManageHandler.PerformActionByManageAllianceScreenCategoryType(Model.CategoryType);
        }
    }
}
