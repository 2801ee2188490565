/*
 * Fills a consumable dialog's body. It looks up the consumable's localized description in the
 * configured section and writes the owned count and cost into two localization keys. It then
 * spawns the icon and the description slots together; the owned and cost labels only have their
 * text set here.
 */
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Consumables.Widgets.Dialogs
{
    public class ConsumableDialogContent : Widget<ConsumableDialogContentParameters>
    {
        [SerializeField]
        [SlotConstrain(typeof(ConsumableIconEntry))]
        protected SlotContent Icon;

        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent Description;

        [SerializeField]
        protected LabelSlotContentBehaviour OwnedAmount;

        [SerializeField]
        protected LabelSlotContentBehaviour CostAmount;

        [SerializeField]
        private LocalizationKey _ownAmountKey;

        [SerializeField]
        private LocalizationKey _useAmountKey;

        [SerializeField]
        private ScriptableString _section;

        protected override IPromise InitializeData()
        {
            Description.Parameters.LocalizedText = Systems.Get<ConsumablesSystem>().GetLocalizedDescription(Model.ConsumableId, _section.Data);

            // Each int count is widened to double so it can go through ToQuantityString before
            // being inserted into its key's text.
            OwnedAmount.LabelParameters.LocalizedText = _ownAmountKey.Text(((double)Model.OwnedAmount).ToQuantityString());
            CostAmount.LabelParameters.LocalizedText = _useAmountKey.Text(((double)Model.Cost).ToQuantityString());

            // Resolves only after both slot spawns resolve; the icon gets fresh ItemParameters
            // carrying just the consumable id.
            return Promise.All(
                SpawnContentInLayout(Icon, new ItemParameters().Set(Model.ConsumableId)),
                SpawnContentInLayout(Description, Description.Parameters));
        }
    }
}
