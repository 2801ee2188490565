/*
 * Dialog action bar with a text input: copies the model's affirmative action into the button slot,
 * spawns the button and the input together, and exposes both as typed widgets.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.UI.Widgets.Dialogs
{
    public class DialogTextActionBar : DialogActionBar
    {
        [SerializeField]
        [SlotConstrain(typeof(InputFieldWidget))]
        protected InputFieldSlotContent Input;

        protected override IPromise InitializeData()
        {
            Affirmative.Parameters.Action = Model.Affirmative.Action;
            
            return Promise.All(
                SpawnContentInLayout(Affirmative, Affirmative.Parameters),
                SpawnContentInLayout(Input, Input.Parameters));
        }

        /// <summary>
        /// Both properties cast the slot's current content to the widget type.
        /// </summary>
        public InputFieldWidget InputField => Input.As<InputFieldWidget>();
        public DefaultButtonWidget SendButton => Affirmative.As<DefaultButtonWidget>();
    }
}
