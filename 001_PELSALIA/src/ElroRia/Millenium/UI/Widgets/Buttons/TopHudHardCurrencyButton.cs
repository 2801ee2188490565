/*
 * Switches the top HUD hard-currency button's decoration, background, border and fill-decoration
 * colors between a pressed palette and a normal palette. Most colors come from the style config;
 * the fill decoration uses its own two color references. Both methods leave every color unchanged
 * while the button is not interactable, so a non-interactable button keeps whichever palette it
 * last had.
 */
using ElroRia.Millennium.Stats.Resources;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;

namespace ElroRia.Millenium.UI.Widgets.Buttons
{
    public class TopHudHardCurrencyButton : TopHudButtonWidget, IObserver<ResourceModel>
    {
        [SerializeField]
        protected Image _decoration;

        [SerializeField]
        protected Image _border;

        [SerializeField]
        protected Image _fillDecoration;

        [SerializeField]
        protected ColorReference _fillDecorationColor;

        [SerializeField]
        protected ColorReference _fillDecorationPressedColor;

        [SerializeField]
        protected DefaultButtonStyleConfig Style;

        public void ButtonPressedAnimate()
        {
            if (!Interactable)
            {
                return;
            }

            _decoration.color = this.Style.ButtonDecorationPressedColor.Value;
            // _background is not declared here; it comes from the base button widget.
            _background.color = this.Style.ButtonFillPressedColor.Value;
            _border.color = this.Style.ButtonBorderPressedColor.Value;
            _fillDecoration.color = _fillDecorationPressedColor.Value;
        }

        public void ButtonReleasedAnimate()
        {
            if (!Interactable)
            {
                return;
            }

            _decoration.color = this.Style.ButtonDecorationColor.Value;
            _background.color = this.Style.ButtonFillColor.Value;
            _border.color = this.Style.ButtonBorderColor.Value;
            _fillDecoration.color = _fillDecorationColor.Value;
        }
    }
}
