/*
 * Event carrying the new level of the mining rig; Set stores it and returns the instance.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Moonshots.Millenium.Buildings.Events
{
    public sealed class MiningRigLevelUpEvent : GameEvent
    {
        public int Level { get; private set; }

        public MiningRigLevelUpEvent Set(int level)
        {
            Level = level;
            return this;
        }
    }
}
