using System;
using ElroRia.Moonshots.Millenium.Durables.Metadata;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.PlayerProfile
{
    /// <summary>
    /// One player image in the icon select grid: its sprite, name, durable id and type.
    /// </summary>
    [Serializable]
    public class PlayerProfileIconSelectEntryParameters : WidgetParameters
    {
        public string SpriteId { get; private set; }
        public string Name { get; private set; }
        public int IconId { get; private set; }
        public DurableType DurableType { get; private set; }

        public PlayerProfileIconSelectEntryParameters Set(string spriteId, string name, int iconId, DurableType durableType)
        {
            SpriteId = spriteId;
            Name = name;
            IconId = iconId;
            DurableType = durableType;
            return this;
        }
    }
}
