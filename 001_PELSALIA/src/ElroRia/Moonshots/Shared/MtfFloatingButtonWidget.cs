/*
 * Floating button that, on initialization, applies its own model and binds the model's Action as
 * its click handler.
 */
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    public class MtfFloatingButtonWidget : ButtonWidgetBase<MtfButtonParameters>
    {
        [SerializeField] private ImageMoonshots _icon;
        public override void OnInitialized()
        {
            base.OnInitialized();

            ApplyParameters(Model);
            SetAction(Model.Action);
        }
    }
}
