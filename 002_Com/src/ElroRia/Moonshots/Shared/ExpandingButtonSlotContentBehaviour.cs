/*
 * Exposes ExpandingButtonParameters set in the inspector through IHasParameters. Its runtime slot
 * content is not serialized and is constrained to types that use ExpandingButtonParameters as
 * their model.
 */
using System;

namespace ElroRia.Moonshots.Shared
{
    public class ExpandingButtonSlotContentBehaviour : SlotContentBehaviour, IHasParameters
    {
        #region Runtime

        [NonSerialized]
        [SlotConstrain(typeof(IUseWidgetModel<ExpandingButtonParameters>))]
        protected SlotContent SlotContent;

        #endregion Runtime

        #region Inspector


        public ExpandingButtonParameters SlotParameters;

        #endregion Inspector

        #region IHasParameters
        public object Parameters => SlotParameters;
        #endregion IHasParameters
    }
}
