/*
 * Two-button dialog built directly on DialogWidgetBase, with a title label, Yes and No buttons,
 * and a close button that acts as No. Each handler first starts the base close and then invokes
 * the model's matching action, so the action runs after hiding has begun. The four slots spawn in
 * parallel.
 */
namespace ElroRia.Moonshots.Shared
{
    using UnityEngine;

    public class YesNoDialogBase : DialogWidgetBase<YesNoDialogBaseModel>
    {
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent Title;

        [SerializeField, SlotConstrain(typeof(ButtonWidget))]
        protected ButtonSlotContent Yes;

        [SerializeField, SlotConstrain(typeof(ButtonWidget))]
        protected ButtonSlotContent No;

        [SerializeField, SlotConstrain(typeof(ExpandingButton))]
        protected ExpandingButtonSlotContent CloseButton;

        protected override IPromise InitializeData()
        {
            CloseButton.Parameters.Action = OnNo;
            Yes.Parameters.Action = OnYes;
            No.Parameters.Action = OnNo;

            return Promise.All(
                SpawnContentInLayout(CloseButton, CloseButton.Parameters),
                SpawnContentInLayout(Title, Title.Parameters),
                SpawnContentInLayout(Yes, Yes.Parameters),
                SpawnContentInLayout(No, No.Parameters));
        }

        private void OnYes()
        {
            Close();

            Model.YesAction.Invoke();
        }

        private void OnNo()
        {
            Close();

            Model.NoAction.Invoke();
        }
    }
}
