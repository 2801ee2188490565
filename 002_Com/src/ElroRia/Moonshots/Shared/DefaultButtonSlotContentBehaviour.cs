/*
 * Exposes DefaultButtonParameters set in the inspector through IHasParameters. The runtime slot
 * content is not serialized and is constrained to types that use DefaultButtonParameters as their
 * widget model.
 */
using System;

namespace ElroRia.Moonshots.Shared
{
    public class DefaultButtonSlotContentBehaviour : SlotContentBehaviour, IHasParameters
    {
        #region Runtime

        [NonSerialized]
        [SlotConstrain(typeof(IUseWidgetModel<DefaultButtonParameters>))]
        protected SlotContent SlotContent;

        #endregion Runtime

        #region Inspector


        public DefaultButtonParameters SlotParameters;

        #endregion Inspector

        #region IHasParameters
        public object Parameters => SlotParameters;
        #endregion IHasParameters
    }
}
