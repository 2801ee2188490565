/*
 * Carries the id of the base quest a QuestDetailsHeader shows; it is set only through a
 * constructor, and the parameterless one uses 0.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Quest.Widgets
{
    public class QuestDetailsHeaderParameters : WidgetParameters
    {
        public QuestDetailsHeaderParameters(int baseQuestId)
        {
            BaseQuestId = baseQuestId;
        }

        public QuestDetailsHeaderParameters()
        {
            BaseQuestId = 0;
        }

        public int BaseQuestId { get; private set; }
    }
}
