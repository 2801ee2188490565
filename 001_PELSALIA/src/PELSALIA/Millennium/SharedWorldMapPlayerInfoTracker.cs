/*
 * Tracks world map player info keyed by PlayerId in the shared tracker, so listeners hear about it
 * only when a compared value changes.
 */
using System;
using ElroRia.Millenium.WorldMap;

namespace PELSALIA.Millennium {
    public class SharedWorldMapPlayerInfoTracker : SharedReferenceCountedTracker<long, WorldMapPlayerInfo> {
        protected override Func<WorldMapPlayerInfo, long> GetId {
            get { return worldMapPlayerInfo => worldMapPlayerInfo.PlayerId; }
        }

        protected override Func<WorldMapPlayerInfo, WorldMapPlayerInfo, bool> Same {
            // Player data compares Might, PvpKills and PlayerName, and alliance data compares
            // AllianceName and AllianceTag. Each nested block matches when both are null, never
            // when just one is. A null outer value makes the whole result false, so the first
            // value for an id is always stored.
            get { return (playerInfo1, playerInfo2) =>
                playerInfo1 != null && playerInfo2 != null && playerInfo1.PlayerId == playerInfo2.PlayerId &&
                    ((playerInfo1.PlayerInfoData == null && playerInfo2.PlayerInfoData == null) || (playerInfo1.PlayerInfoData != null && playerInfo2.PlayerInfoData != null && playerInfo1.PlayerInfoData.Might == playerInfo2.PlayerInfoData.Might && playerInfo1.PlayerInfoData.PvpKills == playerInfo2.PlayerInfoData.PvpKills && playerInfo1.PlayerInfoData.PlayerName == playerInfo2.PlayerInfoData.PlayerName)) &&
                    ((playerInfo1.AllianceInfoData == null && playerInfo2.AllianceInfoData == null) || (playerInfo1.AllianceInfoData != null && playerInfo2.AllianceInfoData != null && playerInfo1.AllianceInfoData.AllianceName == playerInfo2.AllianceInfoData.AllianceName && playerInfo1.AllianceInfoData.AllianceTag == playerInfo2.AllianceInfoData.AllianceTag));
            }
        }
    }
}
