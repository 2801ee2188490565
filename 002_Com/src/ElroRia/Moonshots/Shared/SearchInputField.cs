/*
 * Combines an input field and a send button spawned into this widget's layout. When the button is
 * clicked, the field's current text goes to the model's OnSearchButton.
 */
namespace ElroRia.Moonshots.Shared
{
    using UnityEngine;

    public class SearchInputField : Widget<SearchInputFieldParameters>
    {
        [SerializeField]
        [SlotConstrain(typeof(InputFieldWidget))]
        protected InputFieldSlotContent InputField;

        [SerializeField]
        [SlotConstrain(typeof(DefaultButtonWidget))]
        protected DefaultButtonSlotContent SendButton;

        private string _inputValue;

        protected override IPromise InitializeData()
        {
            // The callbacks are put on the slot parameters before spawning, so the spawned widgets
            // are created with them.
            InputField.Parameters.OnValidateAction = OnInputValidate;
            SendButton.Parameters.Action = OnButtonClicked;

            return Promise.All(SpawnContentInLayout(InputField, InputField.Parameters), SpawnContentInLayout(SendButton, SendButton.Parameters));
        }

        private void OnInputValidate(string value)
        {
            // Caches text on every change; the click reads the field's live text instead.
            // It stays null until the first edit.
            _inputValue = value;
        }

        private void OnButtonClicked()
        {
            Model.OnSearchButton(GetCurrentValue());
        }

        public string GetCurrentValue()
        {
            // Reads the live text straight from the spawned InputFieldWidget.
            return InputField.As<InputFieldWidget>().InputText;
        }
    }
}
