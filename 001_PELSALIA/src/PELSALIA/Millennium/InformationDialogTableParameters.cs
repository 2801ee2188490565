/*
 * Parameters for an information table: the entry parameter list and the header row parameters. Set
 * assigns both together and returns the same instance.
 */
using ElroRia.Moonshots.Shared;
using System.Collections.Generic;

namespace PELSALIA.Millennium
{
    public class InformationDialogTableParameters : WidgetParameters
    {
        public List<object> EntriesParameters { get; private set; }

        public InformationDialogTableEntryParameters TableHeaderParameters { get; private set; }

        public InformationDialogTableParameters Set(List<object> entriesParameters, InformationDialogTableEntryParameters tableHeaderParameters)
        {
            EntriesParameters = entriesParameters;
            TableHeaderParameters = tableHeaderParameters;
            return this;
        }
    }
}
