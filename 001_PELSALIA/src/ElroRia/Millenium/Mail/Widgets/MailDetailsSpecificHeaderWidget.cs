/*
 * Shows a mail-details header by spawning a label, whose text comes from the model, together with
 * a background image. ApplyParameters stores the new parameters as Model and sets the label's
 * text, which relies on the label already having been spawned.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Mail.Widgets
{
    public sealed class MailDetailsSpecificHeaderWidget : Widget<StringParameters>
    {
        [SlotConstrain(typeof(LabelWidget))] [SerializeField]
        private LabelSlotContent Text;

        [SlotConstrain(typeof(ImageWidget))] [SerializeField]
        private ImageSlotContent Background;

        protected override IPromise InitializeData()
        {
            Text.Parameters.Text = Model.Text;
            return Promise.All(SpawnContentInLayout(Text, Text.Parameters),
                SpawnContentInLayout(Background, Background.Parameters));
        }

        public override void ApplyParameters(StringParameters parameters)
        {
            base.ApplyParameters(parameters);

            // SLOT APPLICATION
            Model = parameters;

            // APPLY PARAMS TO SLOTS
            Text.As<LabelWidget>().SetText(parameters.Text);
        }
    }
}
