/*
 * A list row that shows one description and value pair as two label widgets. InitializeData copies
 * the model's two strings into the label slot parameters and then spawns the base row, the
 * description label and the value label in sequence. OnDataChanged later writes new strings
 * straight into the labels that were already spawned. AdditionalEntryRowParameters carries the
 * pair, and AdditionalEntrySlotContent holds an AdditionalEntryParameters instance for a slot.
 */
using System;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Buildings.Widgets.Manage
{
    [Serializable]
    public class AdditionalEntryRow : ListEntry<AdditionalEntryRowParameters>
    {
        [UnityEngine.SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent Description;

        [UnityEngine.SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent Value;

        protected override IPromise InitializeData()
        {
            // The texts must be in the slot parameters before spawning, because
            // SpawnContentInLayout builds each label from those parameters.
            Description.Parameters.Text = Model.Description;
            Value.Parameters.Text = Model.Value;
            return Promise.Sequence(new Func<IPromise>[]
            {
                (() => base.InitializeData()),
                (() => SpawnContentInLayout(Description, Description.Parameters)),
                (() => SpawnContentInLayout(Value, Value.Parameters))
            });
        }

        protected override IPromise OnDataChanged()
        {
            // The labels already exist at this point, so they are updated in place rather than
            // spawned again.
            Description.As<LabelWidget>().SetText(Model.Description);
            Value.As<LabelWidget>().SetText(Model.Value);
            return base.OnDataChanged();
        }
    }

    [Serializable]
    public class AdditionalEntrySlotContent : SlotContent
    {
        public AdditionalEntryParameters Parameters = new AdditionalEntryParameters();
    }

    [Serializable]
    public class AdditionalEntryRowParameters : WidgetParameters
    {
        public string Description;
        public string Value;
    }
}
