using System;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Marches;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// <see cref="WidgetParameters"/> used to define the data of the <see cref="MarchList"/>.<br/>
    /// This component contains the information about which local <see cref="March"/>s collection the list should display
    /// and methods to design how this <see cref="March"/>s should be sorted and displayed.
    /// </summary>
    [Serializable]
    public class MarchListParameters : EntryListParameters
    {
        /// <summary>
        /// The action that will be executed when all displayed marches change
        /// </summary>
        public Action<List<March>> OnDisplayedMarchesChanged;
        
        /// <summary>
        /// The function used to decide which <see cref="March"/> should be displayed in the list.
        /// </summary>
        public Func<March, bool> ShowMarchFunc;

        /// <summary>
        /// The function used to Sort the <see cref="March"/> that are going to be displayed in the list.
        /// </summary>
        public Comparison<March> SortFunc;
        
        /// <summary>
        /// The action that will be executed when the march entry is clicked.
        /// </summary>
        public Action<March> OnClickAction;
        
        /// <summary>
        /// Class specifying the <see cref="MarchEntrySlotContent"/> that this <see cref="MarchList"/> should create as entries
        /// </summary>
        public MarchEntryParameters DefaultEntryParameters;

        /// <summary>
        /// Sets the passed information and returns the same object.
        /// </summary>
        public MarchListParameters Set(Func<March, bool> shouldShowMarch, Comparison<March> sortFunc)
        {
            // Either function can be null; a null sort leaves the marches in the order they
            // arrived.
            ShowMarchFunc = shouldShowMarch;
            SortFunc = sortFunc;
            return this;
        }
    }
}
