/*
 * A checkbox with a label slot. The label's localization key comes from the model's LabelText, and
 * the label spawns alongside the base content.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;

namespace MoonshotsShared.UI.Widgets.CheckBox
{
    public class CheckBoxWidget : SimpleCheckBoxWidget
    {
        // Slots
        [SlotConstrain(typeof(LabelWidget))]
        [SerializeField]
        protected LabelSlotContent Label;

        protected override IPromise InitializeData()
        {
            Label.Parameters.LocId = Model.LabelText;

            return Promise.All
            (
                base.InitializeData(),
                SpawnContentInLayout(Label, Label.Parameters)
            );
        }

        /// <summary>
        /// The getter reads the slot's stored parameters, while the setter goes through the spawned
        /// LabelWidget.
        /// </summary>
        public string Text
        {
            get
            {
                return Label.Parameters.Text;
            }

            set
            {
                Label.As<LabelWidget>().SetText(value);
            }
        }
    }
}
