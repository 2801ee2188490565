using System;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// <see cref="WidgetParameters"/> used to define the unit name and count of an Unit that is a part of troop list of some <see cref="Army"/>.<br/>
    /// </summary>
    [Serializable]
    public class MarchTroopsEntryParameters : WidgetParameters
    {
        /// <summary>
        /// The LocalizationKey that defines the type of the unit.
        /// </summary>
        public string UnitName;

        /// <summary>
        /// The count of given troop type in list of troops of owner player.
        /// </summary>
        public long UnitCount;

        /// <summary>
        /// Sets the passed information and returns the same object.
        /// </summary>
        public MarchTroopsEntryParameters Set(string unitName, long unitCount)
        {
            // Returns this object so that construction and assignment can be chained in one
            // expression.
            UnitName  = unitName;
            UnitCount = unitCount;
            return this;
        }
    }
}
