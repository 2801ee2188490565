/*
 * A list entry for one consumable category. It shows the category name, fetched from
 * ConsumablesSystem by the model's ItemId, next to an expanding button. When the button is
 * clicked, the model's Action is called with that ItemId. Initial setup spawns the name, the
 * button and the ShowAll label alongside the base entry. Later data changes update the existing
 * name and button widgets in place instead of spawning them again.
 */
using ElroRia.Moonshots.Shared;
using ElroRia.Moonshots.Millenium.Consumables;

namespace ElroRia.Millenium.Consumables.Widgets {
    public class ConsumableCategoryEntry : ListEntry<ItemAndActionParameters> {
        [SlotConstrain(typeof(LabelWidget))]
        [UnityEngine.SerializeField]
        protected LabelSlotContent Name;

        [UnityEngine.SerializeField]
        [SlotConstrain(typeof(ExpandingButton))]
        protected ExpandingButtonSlotContent Button;

        [UnityEngine.SerializeField]
        [SlotConstrain(typeof(ConsumableEntrySmall))]
        protected SlotContent Icon1;

        [UnityEngine.SerializeField]
        [SlotConstrain(typeof(ConsumableEntrySmall))]
        protected SlotContent Icon2;

        [UnityEngine.SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent ShowAll;

        /// <summary>
        /// Base initialization and the three spawns run in parallel through Promise.All.
        /// </summary>
        protected override IPromise InitializeData() {
            Name.Parameters.Text = Systems.Get<ConsumablesSystem>().GetCategoryName(Model.ItemId);
            Button.Parameters.Action = OnEntryClick;
            return Promise.All(
                base.InitializeData(),
                SpawnContentInLayout(Name, Name.Parameters),
                SpawnContentInLayout(Button, Button.Parameters),
                SpawnContentInLayout(ShowAll, ShowAll.Parameters));
        }

        /// <summary>
        /// Gives the category's ItemId back to whoever supplied the model's Action.
        /// </summary>
        private void OnEntryClick() {
            Model.Action(Model.ItemId);
        }

        /// <summary>
        /// Reads the name again and rebinds the click handler against the new model, then pushes
        /// both into the already spawned widgets before the base handling runs.
        /// </summary>
        protected override IPromise OnDataChanged() {
            Name.Parameters.Text = Systems.Get<ConsumablesSystem>().GetCategoryName(Model.ItemId);
            Button.Parameters.Action = OnEntryClick;
            Name.As<LabelWidget>().UpdateData(Name.Parameters);
            Button.As<ExpandingButton>().ApplyParameters(Button.Parameters);
            return base.OnDataChanged();
        }

        protected override void UpdateState() {}

    }
}
