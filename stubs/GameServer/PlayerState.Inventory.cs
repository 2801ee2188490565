// Stand-in for the game's server: one player's consumables and the timed buffs running for them.
using System;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Commons;

namespace GameServer
{
    public partial class PlayerState
    {
        /// <summary>
        /// Consumable id to the number held; an id held no more is removed.
        /// </summary>
        public readonly Dictionary<int, long> Consumables = new Dictionary<int, long>();

        /// <summary>
        /// Timed buff id to the time (UTC) it runs out.
        /// </summary>
        public readonly Dictionary<int, DateTime> BuffsEnd = new Dictionary<int, DateTime>();

        public long ConsumableCount(int consumableId)
        {
            long count;
            return Consumables.TryGetValue(consumableId, out count) ? count : 0;
        }

        public void AddConsumables(int consumableId, long amount)
        {
            long count = ConsumableCount(consumableId) + amount;
            if (count > 0)
                Consumables[consumableId] = count;
            else
                Consumables.Remove(consumableId);
        }

        public double StatValue(int statId)
        {
            double value;
            return Stats.TryGetValue(statId, out value) ? value : 0;
        }

        public List<Quantity> ConsumableList()
        {
            List<Quantity> list = new List<Quantity>();
            foreach (KeyValuePair<int, long> consumable in Consumables)
                list.Add(new Quantity { WodId = consumable.Key, Amount = consumable.Value });
            return list;
        }

        public List<Stat> StatList(IEnumerable<int> statIds)
        {
            List<Stat> list = new List<Stat>();
            foreach (int statId in new HashSet<int>(statIds))
                list.Add(new Stat { StatId = statId, CurrentValue = StatValue(statId) });
            return list;
        }

        /// <summary>
        /// A buff used while it runs is lengthened from its current end.
        /// </summary>
        public void ExtendBuff(int buffId, long seconds, DateTime now)
        {
            DateTime end;
            if (!BuffsEnd.TryGetValue(buffId, out end) || end < now)
                end = now;
            BuffsEnd[buffId] = end.AddSeconds(seconds);
        }

        public List<ActiveBuff> ActiveBuffs(DateTime now)
        {
            List<ActiveBuff> list = new List<ActiveBuff>();
            foreach (KeyValuePair<int, DateTime> buff in BuffsEnd)
            {
                long secondsLeft = (long)Math.Ceiling((buff.Value - now).TotalSeconds);
                if (secondsLeft > 0)
                    list.Add(new ActiveBuff { WodId = buff.Key, SecondsRemaining = secondsLeft });
            }
            return list;
        }
    }
}
