/*
 * Dialog content that embeds a text input field and keeps the text last committed in it as
 * FeedbackInput, which stays null until the first end-edit. The end-edit handler is set on the
 * field's parameters before they are passed to SpawnContentInLayout, and initialization completes
 * when that spawn does.
 */
using ElroRia.Millenium.UI.Widgets.Shared;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class RateUsFeedbackDialogContent : Widget<WidgetParameters>
    {
        [SerializeField]
        [SlotConstrain(typeof(InputFieldWidget))]
        private InputFieldSlotContent _inputField = null;

        public string FeedbackInput { get; private set; }
        protected override IPromise InitializeData()
        {
            _inputField.Parameters.OnEndEditAction = OnEndEditAction;

            return Promise.All(SpawnContentInLayout(_inputField, _inputField.Parameters));
        }

        private void OnEndEditAction(string input)
        {
            FeedbackInput = input;
        }
    }
}
