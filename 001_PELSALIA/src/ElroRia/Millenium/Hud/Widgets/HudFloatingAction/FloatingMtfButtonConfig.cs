/*
 * ScriptableObject config for an Mtf floating button. Its widget, parameters and HUD slot are
 * serialized fields returned unchanged by the base getters.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Hud.Widgets.HudFloatingAction
{
    public class FloatingMtfButtonConfig : FloatingActionButtonConfigBase
    {
        public MtfFloatingButtonWidget ButtonWidget;
        public MtfButtonParameters ButtonParameters;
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
