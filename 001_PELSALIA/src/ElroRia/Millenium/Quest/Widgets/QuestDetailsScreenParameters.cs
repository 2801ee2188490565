/*
 * Holds the quest id for QuestDetailsScreen, which forwards it to the header; the parameterless
 * constructor sets 0.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Quest.Widgets
{
    public class QuestDetailsScreenParameters : ScreenParameters
    {
        public int QuestId;

        public QuestDetailsScreenParameters(int questId)
        {
            QuestId = questId;
        }

        public QuestDetailsScreenParameters()
        {
            QuestId = 0;
        }
    }
}
