/*
 * Quest and mission game events, each a data carrier whose Set method stores its arguments and
 * returns the same instance. An event can therefore be built and sent in one expression, as
 * MissionTask does with new MissionTimeSkipEvent().Set(...). Outside code can only read the
 * properties, except in CollectMissionEvent and MissionsQueryEvent, which have public setters.
 * HideCollectCompletedQuestHintEvent carries no data, so only its type is passed on.
 */
using Com.Elroria.Millennium.Protobuf.Missions;
using PELSALIA.Millennium;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Millenium.Tasks.Data;
using ElroRia.Moonshots.Shared;
using System.Collections.Generic;
using UnityEngine;


namespace ElroRia.Millenium.Quest.Events
{
    public class ChangeDailyQuestResetTimeCheatEvent : GameEvent
    {
        /// <summary>
        /// Stored exactly as passed to Set.
        /// </summary>
        public long RemainingSeconds { get; private set; }

        public ChangeDailyQuestResetTimeCheatEvent Set(long remainingSeconds)
        {
            RemainingSeconds = remainingSeconds;
            return this;
        }
    }
}

namespace ElroRia.Millenium.Quest.Events
{
    public class CollectDailyQuestLootboxEvent : GameEvent
    {
        /// <summary>
        /// Takes no arguments but keeps the Set-and-return form, so it chains like the other
        /// events.
        /// </summary>
        public CollectDailyQuestLootboxEvent Set()
        {
            return this;
        }
    }
}

namespace PELSALIA.Millennium
{
    public class CollectMissionEvent : GameEvent
    {
        /// <summary>
        /// The public setter lets MissionId be assigned without calling Set.
        /// </summary>
        public long MissionId { get; set; }
        public CollectMissionEvent Set(long missionId)
        {
            MissionId = missionId;
            return this;
        }
    }
}

namespace PELSALIA.Millennium
{
    public class CollectedMissionEvent : GameEvent
    {
        public MissionType MissionType { get; private set; }
        public CollectedMissionEvent Set(MissionType missionType)
        {
            MissionType = missionType;
            return this;
        }
    }
}

namespace PELSALIA.Millennium
{
    public class CompleteMissionEvent : GameEvent
    {
        public long MissionId { get; private set; }
        public CompleteMissionEvent Set(long missionId)
        {
            MissionId = missionId;
            return this;
        }
    }
}

namespace ElroRia.Millenium.Quest.Events
{
    public class CompleteQuestCheatEvent : GameEvent
    {
        public int QuestId { get; private set; }

        public CompleteQuestCheatEvent Set(int questId)
        {
            QuestId = questId;
            return this; 
        }
    }
}

namespace ElroRia.Millenium.Quest.Events
{
    public class DailyQuestLootboxCollectedEvent : GameEvent
    {
        public List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> ConsumableList { get; private set; }

        public DailyQuestLootboxCollectedEvent Set(List<Com.Elroria.Millennium.Protobuf.Commons.Quantity> consumableList)
        {
            // Keeps the caller's list reference, so later changes to that list show through the
            // event.
            ConsumableList = consumableList;

            return this;
        }
    }
}

namespace ElroRia.Millenium.Quest.Events
{
    public class FinishQuestEvent : GameEvent
    {
        public int QuestId { get; private set; }

        public FinishQuestEvent Set(int questId)
        {
            QuestId = questId;
            return this;
        }
    }
}

namespace PELSALIA.Millennium
{
    public class HideCollectCompletedQuestHintEvent : GameEvent
    {
    }
}

namespace PELSALIA.Millennium
{
    public class MissionTaskUpdatedEvent : GameEvent
    {
        public MissionTask MissionTask { get; private set; }

        public string MissionTaskType { get; private set; }

        /// <summary>
        /// The arguments come type first, then task, the reverse of the property order.
        /// </summary>
        public MissionTaskUpdatedEvent Set(string missionTaskType, MissionTask missionTask)
        {
            MissionTask = missionTask;
            MissionTaskType = missionTaskType;
            return this;
        }
    }
}

namespace PELSALIA.Millennium
{
    public class MissionTimeSkipEvent : GameEvent
    {
        public MissionTimeSkipEvent() { }

        public long Id { get; private set; }

        /// <summary>
        /// HardCurrencySkip sends null here. From UseConsumable it is null only when no consumable
        /// dictionary was given.
        /// </summary>
        public List<QuantityItemWod> NeededConsumables { get; private set; }

        /// <summary>
        /// MissionTask sends UseHardCurrency true only together with a null list and PurchaseAndUse
        /// false.
        /// </summary>
        public bool UseHardCurrency { get; private set; }
        public bool PurchaseAndUse { get; private set; }

        public MissionTimeSkipEvent Set(long id, List<QuantityItemWod> neededConsumables, bool useHardCurrency, bool purchaseAndUse)
        {
            Id = id;
            NeededConsumables = neededConsumables;
            UseHardCurrency = useHardCurrency;
            PurchaseAndUse = purchaseAndUse;

            return this;
        }
    }
}

namespace PELSALIA.Millennium
{
    public class MissionsQueryEvent : GameEvent
    {
        public MissionType Type { get; set; }

        public MissionsQueryEvent Set(MissionType type)
        {
            Type = type;
            return this;
        }
    }
}
