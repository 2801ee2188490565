/*
 * ScriptableObject config for a progress floating button. Its widget, parameters and HUD slot are
 * serialized public fields, and the base getters return them unchanged.
 */
using ElroRia.Moonshots.Shared;
using PELSALIA.Millennium;

namespace ElroRia.Millenium.Hud.Widgets.HudFloatingAction
{
    public class FloatingActionProgressButtonConfig : FloatingActionButtonConfigBase
    {
        public ProgressButtonWidget ButtonWidget;
        public ProgressButtonParameters ButtonParameters;
        public HudFloatingActionSlot Slot;

        public override Widget GetButtonWidget()
        {
            return ButtonWidget;
        }

        public override ButtonWidgetBaseParameters GetButtonParameters()
        {
            return ButtonParameters;
        }

        public override HudFloatingActionSlot GetSlot()
        {
            return Slot;
        }
    }
}
