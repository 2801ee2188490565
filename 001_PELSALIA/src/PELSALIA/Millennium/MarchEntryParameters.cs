using System;
using Com.Elroria.Millennium.Protobuf.Marches;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// <see cref="WidgetParameters"/> used to define the data of a march entry.<br/>
    /// This component contains the information about which <see cref="March"/> the entry represents and the action
    /// executed when the entry is clicked.
    /// </summary>
    [Serializable]
    public class MarchEntryParameters : WidgetParameters, ICloneable
    {
        /// <summary>
        /// The march the entry represents.
        /// </summary>
        [NonSerialized]
        public March March;

        /// <summary>
        /// The action that will be executed when the march entry is clicked.
        /// </summary>
        [NonSerialized]
        public Action<March> Action;

        /// <summary>
        /// Proper way to clone template Parameters.
        /// </summary>
        /// <returns>New Parameters object with same values that can be modified freely without affecting template</returns>
        public virtual object Clone()
        {
            // The list clones this template once per march, so subclasses must override Clone to
            // keep their own type and fields.
            return new MarchEntryParameters
            {
                March  = March,
                Action = Action
            };
        }
    }
}
