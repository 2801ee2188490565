/*
 * Defines a game event that carries a PlayerProfileData, which is a plain container of profile
 * fields. The fields cover identity, stats, hero, alliance, base coordinates and equipped
 * equipment.
 */
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.WorldMap;
using Com.Elroria.Millennium.Protobuf.Equipment;

namespace ElroRia.Millenium.PlayerProfile
{
    public class PlayerProfileQueryReceivedEvent : GameEvent
    {
        public PlayerProfileData Data;

        /// <summary>
        /// Stores the data and returns the same instance, so the event can be created and filled in
        /// one expression.
        /// </summary>
        public PlayerProfileQueryReceivedEvent Set(PlayerProfileData data)
        {
            Data = data;
            return this;
        }
    }

    /// <summary>
    /// Plain data holder with no logic; every field is public and set by whoever builds it.
    /// </summary>
    public class PlayerProfileData
    {
        public long PlayerId;
        public string Name;
        public int VisualWodId;
        public string Status;
        public double Might;
        public double Kills;
        public double Loyalty;
        public List<IValueStat> ProfileStats;
        public int HeroVisualId;
        public int HeroLevel;
        public string HeroName;
        public long AllianceId;
        public string AllianceName;
        public int AllianceVisualId;

        public WorldMapCoordinates BaseCoordiantes;

        public List<EquipmentSpec> EquippedEquipment;

    }
}
