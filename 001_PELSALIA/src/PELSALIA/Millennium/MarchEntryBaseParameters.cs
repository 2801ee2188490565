using System;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// <see cref="WidgetParameters"/> used to define the data of the <see cref="MarchEntryBase"/>.<br/>
    /// This component contains the information about which local <see cref="Army"/> the message should display, and if the
    /// machine should self update <see cref="MarchEntryBase"/> when a change on the march occurs.
    /// </summary>
    [Serializable]
    public class MarchEntryBaseParameters : MarchEntryParameters
    {
        /// <summary>
        /// Tells the Component if it should self update.
        /// </summary>
        public bool SelfUpdate;

        /// <summary>
        /// Copies references only, so clones share the same March and Action with the template.
        /// </summary>
        public override object Clone()
        {
            return new MarchEntryBaseParameters
            {
                March = March,
                Action = Action,
                SelfUpdate = SelfUpdate
            };
        }
    }
}
