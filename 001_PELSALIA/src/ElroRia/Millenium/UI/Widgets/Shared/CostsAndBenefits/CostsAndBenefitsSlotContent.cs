/*
 * Unity-serializable slot content carrying one CostsAndBenefitsParameters object for the widget
 * that fills this slot.
 */
using ElroRia.Millenium.UI.Widgets.Shared.CostsAndBenefits.Parameters;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.UI.Widgets.Shared.CostsAndBenefits
{
    [System.Serializable]
    public class CostsAndBenefitsSlotContent : SlotContent
    {
        public CostsAndBenefitsParameters Parameters;
    }
}
