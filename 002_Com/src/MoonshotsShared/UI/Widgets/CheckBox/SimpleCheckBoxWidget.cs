/*
 * A checkbox built from three slots: an ExpandingButton that takes clicks, a box image and a check
 * image. InitializeData wires the click, seeds the state from InitialState and spawns all three
 * together. UpdateState then redraws after initialization, after each click and after SetState or
 * SetEnabled. Only clicks report to OnStateChanged.
 */
using ElroRia.Moonshots.Shared;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace MoonshotsShared.UI.Widgets.CheckBox
{
    public class SimpleCheckBoxWidget : Widget<CheckBoxParameters>
    {
        // Slots
        [SlotConstrain(typeof(ImageWidget))]
        [SerializeField]
        protected ImageSlotContent CheckImage;

        [SlotConstrain(typeof(ImageWidget))]
        [SerializeField]
        protected ImageSlotContent BoxImage;
        [SerializeField]
        private bool _isBoxImageSliced;

        [SlotConstrain(typeof(ExpandingButton))]
        [SerializeField]
        protected ExpandingButtonSlotContent ButtonSlot;

        public ColorReference EnabledColor;
        public ColorReference DisabledColor;

        private bool _state;
        /// <summary>
        /// Starts true. While false, the check mark is hidden whatever the state, the box uses
        /// DisabledColor, and the button is not interactable.
        /// </summary>
        private bool _enabled = true;

        protected override IPromise InitializeData()
        {
            ButtonSlot.Parameters.Action = OnClicked;
            _state = Model.InitialState;

            return Promise.All
            (
                SpawnContentInLayout(ButtonSlot, ButtonSlot.Parameters),
                SpawnContentInLayout(BoxImage, BoxImage.Parameters),
                SpawnContentInLayout(CheckImage, CheckImage.Parameters)
            );
        }

        public override void OnInitialized()
        {
            base.OnInitialized();

            UpdateState();
        }

        /// <summary>
        /// The order is flip, then redraw, then notify, so the callback sees the widget already
        /// updated.
        /// </summary>
        private void OnClicked()
        {
            _state = !_state;

            UpdateState();

            Model.OnStateChanged?.Invoke(_state);
        }

        /// <summary>
        /// The check shows only when both flags are true; for example, state true while disabled
        /// hides it. The sliced image type is reapplied on every call.
        /// </summary>
        private void UpdateState()
        {
            CheckImage.As<ImageWidget>().Visible = _state && _enabled;
            BoxImage.As<ImageWidget>().SetColor(_enabled ? EnabledColor : DisabledColor);
            if (_isBoxImageSliced)
            {
                BoxImage.As<ImageWidget>().SetType(Image.Type.Sliced);
            }
            ButtonSlot.As<ExpandingButton>().Interactable = _enabled;
        }

        /// <summary>
        /// Changes and redraws without invoking OnStateChanged.
        /// </summary>
        public void SetState(bool state)
        {
            _state = state;
            UpdateState();
        }

        public void SetEnabled(bool enabled)
        {
            _enabled = enabled;
            UpdateState();
        }
    }
}
