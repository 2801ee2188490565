/*
 * Holds a list of typed numeric stats for a combat asset. AddStat appends an entry, and GetStat
 * looks one up by type.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ElroRia.Millenium.Units.Metadata
{
    public class CombatAssetStatisticStat
    {
        public CombatAssetStatisticStatType Type;
        public double Value;

        public CombatAssetStatisticStat()
        {
        }
    }

    public class CombatAssetStatistic
    {
        public List<CombatAssetStatisticStat> Stats = new List<CombatAssetStatisticStat>();

        public CombatAssetStatistic()
        {
        }

        public void AddStat(CombatAssetStatisticStatType type, double value)
        {
            // No duplicate check is made; adding the same type twice keeps both entries.
            Stats.Add(new CombatAssetStatisticStat()
            {
                Type = type,
                Value = value
            });
        }

        public CombatAssetStatisticStat GetStat(CombatAssetStatisticStatType statType)
        {
            // List.Find returns the first match, or null when no stat of that type was added.
            // After a duplicate add, the later entry is never returned.
            return Stats.Find(temp => temp.Type == statType);
        }
    }
}
