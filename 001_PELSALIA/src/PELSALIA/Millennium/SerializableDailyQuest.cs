/*
 * Serializable daily-quest record holding a quest asset, progress and amount as doubles, and a
 * finished flag.
 */
using System;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    [Serializable]
    public class SerializableDailyQuest
    {
        public WodIdAsset Quest;
        public double Progress;
        public double Amount;
        public bool Finished;
    }
}
