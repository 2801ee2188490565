/*
 * Mutable holder of a player's id, the player and alliance data from world map protobuf messages,
 * and whether the player can be recruited. Set fills all four values and returns the same instance
 * for reuse or chaining.
 */
using Com.Elroria.Millennium.Protobuf.Worldmap;

namespace ElroRia.Millenium.WorldMap
{
    public class WorldMapPlayerInfo
    {
        public long PlayerId { get; private set; }
        public WorldMapPlayerInfoData PlayerInfoData { get; private set; }
        public WorldMapAllianceInfoData AllianceInfoData { get; private set; }
        public bool CanBeRecruitedByPlayer { get; private set; }

        public WorldMapPlayerInfo Set(long playerId, WorldMapPlayerInfoData playerInfoData, WorldMapAllianceInfoData allianceInfoData, bool canBeRecruitedByPlayer)
        {
            PlayerId = playerId;
            PlayerInfoData = playerInfoData;
            AllianceInfoData = allianceInfoData;
            CanBeRecruitedByPlayer = canBeRecruitedByPlayer;
            return this;
        }
    }
}
