/*
 * Base for quest handlers: subclasses take full and partial server quest updates and report
 * completed counts, while the base holds the quest config and offers empty listener hooks.
 */
using Com.Elroria.Millennium.Protobuf.Quests;
using PELSALIA.Millennium;
using ElroRia.Millenium.Quest.Data;

namespace ElroRia.Millenium.Quest.Handlers
{
    public abstract class QuestHandler
    {
        /// <summary>
        /// Null until SetGameConfig is called.
        /// </summary>
        protected QuestsMetadata GameConfig;
        public QuestsSystem QuestSystem { protected get; set; }

        public abstract void UpdateQuests(Quests quests, bool ignoreUnchanged = true);
        public abstract void UpdateQuestsNotice(Quests quests);
        public abstract int GetCompletedQuestsCount();

        public virtual void SetGameConfig(QuestsMetadata config)
        {
            GameConfig = config;
        }

        public virtual void AddListeners()
        {
        }

        public virtual void RemoveListeners()
        {
        }
    }
}
