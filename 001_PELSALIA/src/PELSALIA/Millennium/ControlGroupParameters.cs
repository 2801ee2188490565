using System;
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// Parameters of the ControlGroup widget.
    /// </summary>
    [Serializable]
    public class ControlGroupParameters : WidgetParameters
    {
        /// <summary>
        /// Labels used to build buttons from the default template when ButtonParameters is null or
        /// empty.
        /// </summary>
        public List<string> Texts;
        /// <summary>
        /// When non-empty, one button per entry is built from these, and Texts is ignored.
        /// </summary>
        public List<DefaultButtonParameters> ButtonParameters;
        /// <summary>
        /// Receives the zero-based index of the pressed button; may be null.
        /// </summary>
        public Action<int> OnButtonPressed;
    }
}

namespace PELSALIA.Millennium
{
    /// <summary>
    /// SlotContent of ControlGroup widget: defines how ControlGroup
    /// widget is configured and spawned.
    /// </summary>
    [Serializable]
    public class ControlGroupSlotContent : SlotContent
    {
        public ControlGroupParameters Parameters;
    }
}
