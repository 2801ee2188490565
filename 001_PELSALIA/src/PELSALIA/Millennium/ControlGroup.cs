/*
 * Shows a row of buttons where exactly one is highlighted as selected, and reports which one was
 * pressed. The buttons are built from the slot's default button, taking either the model's own
 * button parameters or one text per button. They are stored in a list and then spawned into the
 * layout. Pressing a button restyles every button so that only the pressed one uses SelectedStyle,
 * then passes its index to the model's callback.
 */
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class ControlGroup : Widget<ControlGroupParameters>
    {
        [SlotConstrain(typeof(DefaultButtonWidget))] [SerializeField] protected DefaultButtonSlotContent Default;
        [SerializeField] public DefaultButtonStyleConfig DefaultStyle;
        [SerializeField] public DefaultButtonStyleConfig SelectedStyle;

        private List<DefaultButtonSlotContent> _buttons;

        /// <summary>
        /// The button list must be filled before the spawn step runs, because the spawn step reads
        /// each button's parameters from it.
        /// </summary>
        protected override IPromise InitializeData()
        {
            _buttons = new List<DefaultButtonSlotContent>();
            SetupButtons();

            return Promise.Sequence(
                () => SpawnContentInLayout(_buttons, button => { return button.Parameters; })
            );
        }

        private void SetupButtons()
        {
            // A non-empty ButtonParameters list takes priority over Texts. For example, with
            // ButtonParameters empty and Texts holding 3 strings, this builds 3 buttons, each
            // using a clone of the default parameters and one of the texts.
            bool hasParameters = Model.ButtonParameters != null && Model.ButtonParameters.Count > 0;
            int size = hasParameters ? Model.ButtonParameters.Count : Model.Texts.Count;
            for (int i = 0; i < size; i++)
            {
                DefaultButtonSlotContent button = new DefaultButtonSlotContent
                {
                    Content = Default.Content,
                    SlotId = Default.SlotId,
                    Parameters = hasParameters ? Model.ButtonParameters[i] : Default.Parameters.Clone()
                };
                // The first button starts out selected.
                button.Parameters.Style = i == 0 ? SelectedStyle : DefaultStyle;
                
                if (!hasParameters)
                {
                    button.Parameters.LocalizedText = Model.Texts[i];
                }

                // Copies the loop variable so each lambda keeps its own index rather than the
                // loop's final value.
                var index = i;
                button.Parameters.Action = () => { OnButtonPressed(index); };
                _buttons.Add(button);
            }
        }

        private void OnButtonPressed(int index)
        {
            for (int i = 0; i < _buttons.Count; i++)
            {
                _buttons[i].Parameters.Style = index == i ? SelectedStyle : DefaultStyle;

                var button = _buttons[i].As<DefaultButtonWidget>();
                button.UpdateData(_buttons[i].Parameters);
            }

            if(Model.OnButtonPressed != null)
            {
                Model.OnButtonPressed(index);
            }
        }
    }
}
