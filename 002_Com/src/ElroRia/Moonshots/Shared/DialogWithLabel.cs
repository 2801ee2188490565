/*
 * Dialog that shows the model's content in a label slot, which spawns after the base bars.
 */
namespace ElroRia.Moonshots.Shared
{
    using UnityEngine;
    using UnityEngine.UI;

    public class DialogWithLabel : DialogWidget<DialogParameters>
    {
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent Content;

        protected override IPromise InitializeData()
        {
            // Null or empty content keeps the label text already set on the slot; any non-null
            // title, even an empty one, replaces the title format.
            if (!string.IsNullOrEmpty(Model.Content))
            {
                Content.Parameters.Text = Model.Content;
            }

            if(Model.Title != null)
            {
                TitleBar.Parameters.TitleFormat = Model.Title;
            }

            return Promise.Sequence(

                () => base.InitializeData(),
                () => SpawnContentInLayout(Content, Content.Parameters)

            );
        }
    }
}
