/*
 * ScriptableObject config for an act-of-war floating button. Its widget, parameters and HUD slot
 * are serialized public fields, and the base getters return them unchanged.
 */
using ElroRia.Moonshots.Shared;
using PELSALIA.Millennium;

namespace ElroRia.Millenium.Hud.Widgets.HudFloatingAction
{
    public class FloatingActionActOfWarButtonConfig : FloatingActionButtonConfigBase
    {
        public ActOfWarButtonWidget ButtonWidget;
        public ActOfWarButtonParameters ButtonParameters;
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
