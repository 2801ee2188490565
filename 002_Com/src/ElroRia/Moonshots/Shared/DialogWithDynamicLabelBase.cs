/*
 * Dialog that fills a label slot with the model's label text and spawns it only after the base
 * title and action bars.
 */
namespace ElroRia.Moonshots.Shared
{
    public class DialogWithDynamicLabelBase<T> : DialogWidget<T> where T : DialogWithDynamicLabelParameters, new()
    {
        [UnityEngine.SerializeField, SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent Content;

        protected override IPromise InitializeData()
        {
            Content.Parameters.Text = Model.LabelText;

            // A localization key already set on the title bar takes priority: its key string
            // replaces the model's title text.
            TitleBar.Parameters.TitleFormat = TitleBar.Parameters.LocId == null ? Model.TitleText : TitleBar.Parameters.LocId.Key;

            return Promise.Sequence(

                () => base.InitializeData(),
                () => SpawnContentInLayout(Content, Content.Parameters)

            );
        }
    }
}
