/*
 * Data for one participant row: its march source, click callback, and whether units are expanded.
 */
using System;
using Com.Elroria.Millennium.Protobuf.Marches;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class RallyParticipantEntryParameters : WidgetParameters
    {
        public March March;
        public MarchData MarchData;
        public Action<MarchData> Action;
        public bool ShowUnits;
    }
}
