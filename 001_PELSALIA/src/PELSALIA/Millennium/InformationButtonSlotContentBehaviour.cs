/*
 * Slot content that holds InformationButtonParameters and returns them through
 * IHasParameters.Parameters. Its slot accepts only content that uses a widget model of those
 * parameters.
 */
using ElroRia.Moonshots.Shared;
using System;

namespace PELSALIA.Millennium
{
    public class InformationButtonSlotContentBehaviour : SlotContentBehaviour, IHasParameters
    {
        [NonSerialized, SlotConstrain(typeof(IUseWidgetModel<InformationButtonParameters>))]
        protected SlotContent SlotContent = null;

        public InformationButtonParameters SlotParameters;

        public object Parameters { get { return SlotParameters; } }
    }
}
