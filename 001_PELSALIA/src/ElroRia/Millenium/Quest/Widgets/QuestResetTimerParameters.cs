/*
 * Configures a QuestResetTimer with the label styling, the quest type and QuestWodId, which
 * defaults to 0. The quest type selects the reset time and decides whether the timer keeps
 * updating. The slot content type wraps these parameters for serialized slots.
 */
using System;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Quest.Widgets
{
    [Serializable]
    public class QuestResetTimerParameters : WidgetParameters
    {
        public LabelParameters ResetLabelParameters;
        public QuestType QuestType;
        public int QuestWodId;

        public QuestResetTimerParameters(QuestType questType, int questWodId = 0)
        {
            QuestType = questType;
            QuestWodId = questWodId;
        }

        /// <summary>
        /// Defaulting to BaseQuest gives a timer that is set once and never registers for updates.
        /// </summary>
        public QuestResetTimerParameters()
        {
            QuestType = QuestType.BaseQuest;
            QuestWodId = 0;
        }
    }

    [Serializable]
    public class QuestResetTimerSlotContent : SlotContent
    {
        public QuestResetTimerParameters Parameters = new QuestResetTimerParameters();
    }
}
