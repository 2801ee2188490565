/*
 * Slot content that carries a slot identifier and the floating action widget parameters, exposing
 * them untyped through IHasParameters; its SlotContent is constrained to IHudFloatingActionWidget.
 */
using ElroRia.Millennium;
using ElroRia.Moonshots.Shared;
using PELSALIA.MoonshotsShared;

namespace PELSALIA.Millennium
{
    public class HudFloatingActionSlotContentBehaviour : SlotContentBehaviour, IHasParameters
    {
        [SlotConstrain(typeof(IHudFloatingActionWidget))]
        [System.NonSerialized] protected SlotContent SlotContent;

        public ScriptableGuid SlotGuid;
        public FloatingActionWidgetParameters SlotParameters;

        public object Parameters => SlotParameters;
    }
}
