/*
 * An abstract ScriptableObject that each floating button config implements to supply its widget,
 * its button parameters and its HUD slot.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Hud.Widgets.HudFloatingAction
{
    public abstract class FloatingActionButtonConfigBase : ScriptableObject
    {
        public abstract Widget GetButtonWidget();
        public abstract ButtonWidgetBaseParameters GetButtonParameters();
        public abstract HudFloatingActionSlot GetSlot();
    }
}
