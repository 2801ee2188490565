/*
 * Data for one help list entry: the alliance id, the help request and the callback the entry
 * invokes when its button is used. The task id is derived from whichever task the help carries.
 */
using System;

using Com.Elroria.Millennium.Protobuf.Alliance.Help;

using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Alliance.Widgets.AllianceHelpScreen
{
    public class AllianceHelpScreenEntryParameters : WidgetParameters
    {
        public long AllianceId;
        public AllianceHelp AllianceHelp;
        public Action<AllianceHelpScreenEntryParameters> OnHelpAction;

        public AllianceHelpScreenEntryParameters(long allianceId, AllianceHelp allianceHelp, Action<AllianceHelpScreenEntryParameters> onHelpAction)
        {
            AllianceId = allianceId;
            AllianceHelp = allianceHelp;
            OnHelpAction = onHelpAction;
        }

        public AllianceHelpScreenEntryParameters()
        {
        }

        public long GetTaskIdFromHelp()
        {
            return GetTaskIdFromHelp(AllianceHelp);
        }

        /// <summary>
        /// Checks building, then hospitals, then research, and the first non-null one wins. A help
        /// holding building task 12 and research task 30 returns 12. A help with none of these
        /// returns 0.
        /// </summary>
        public static long GetTaskIdFromHelp(AllianceHelp allianceHelp)
        {
            long allianceTaskId = 0L;

            if (allianceHelp.BuildingTask != null)
            {
                allianceTaskId = allianceHelp.BuildingTask.Id;
            }
            else if (allianceHelp.HospitalsTask != null)
            {
                allianceTaskId = allianceHelp.HospitalsTask.Id;
            }
            else if (allianceHelp.ResearchTask != null)
            {
                allianceTaskId = allianceHelp.ResearchTask.Id;
            }

            return allianceTaskId;
        }
    }
}
