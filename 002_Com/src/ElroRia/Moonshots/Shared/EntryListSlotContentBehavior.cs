/*
 * Slot behaviour that exposes its entry list parameters through IHasParameters, for a slot limited
 * to widgets using EntryListParameters models.
 */
using System;
using JetBrains.Annotations;

namespace ElroRia.Moonshots.Shared
{
    public class EntryListSlotContentBehavior : SlotContentBehaviour, IHasParameters
    {
        [NonSerialized]
        [SlotConstrain(typeof(IUseWidgetModel<EntryListParameters>))]
        protected SlotContent SlotContent;

        public EntryListParameters SlotParameters;

        public object Parameters       { get { return SlotParameters; } }
    }
}
