/*
 * Holds one ScheduledEvent with the time Set stored it, plus ranking fields that Set leaves
 * untouched; Set returns the same instance so calls can chain.
 */
using Com.Elroria.Millennium.Protobuf.Events;
using ElroRia.Moonshots.Shared;
using System.Collections.Generic;

namespace PELSALIA.Millennium
{
    public class ScheduledEventModel
    {
        public double UpdateTime { get; private set; }
        public ScheduledEvent ScheduledEvent { get; private set; }

        public ScheduledEventRanking Ranking;
        public List<RankingPlayer> RankingMembers;

        public ScheduledEventModel Set(ScheduledEvent scheduledEvent)
        {
            ScheduledEvent = scheduledEvent;

            UpdateTime = TimestampUtil.CurrentTime;

            return this;
        }
    }
}
