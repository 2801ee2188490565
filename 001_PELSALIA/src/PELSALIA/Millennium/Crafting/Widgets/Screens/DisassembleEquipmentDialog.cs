using PELSALIA.Millennium.Crafting.Events;
using PELSALIA.Millennium.Crafting.Widgets.Parameters;
using ElroRia.Moonshots.Shared;

// ReSharper disable once CheckNamespace
namespace PELSALIA.Millennium.Crafting.Widgets.Screens
{
    /// <summary>
    /// Asks before the equipment piece picked in the inventory list is taken apart; the affirmative
    /// button sends the disassembly request, without a refund token.
    /// </summary>
    public class DisassembleEquipmentDialog : DialogWidget<DisassembleEquipmentDialogParameters>
    {
        protected override void OnAffirmative()
        {
            EventsManager.SendEvent(new DisassembleEquipmentRequestEvent().Set(Model.Equipment.Id, 0, false));
            base.OnAffirmative();
        }
    }
}
