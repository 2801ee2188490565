/*
 * Builds lookup tables of alliance rights and ranks from the game config and answers permission
 * questions for the current player's rank. SetGameConfig must run before any query: it fills
 * dictionaries keyed by id, a list of right ids and a list of ranks sorted by RankValue, and the
 * min/max getters rely on that list. Each right lists the rank ids that hold it as TargetWod
 * entries. IsRightAvailableAtRank searches those entries, and the Can* helpers pass it the current
 * rank id from AllianceSystem.
 */
using UnityEngine;
using System.Collections.Generic;
using ElroRia.Millenium.Alliance.Metadata;
using ElroRia.Millenium.Scripts.Alliance.Metadata;
using System;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Millenium.Balancing;

namespace ElroRia.Millenium.Alliance
{
    public class AllianceRightsRankHandler : AllianceHandler
    {
        /// <summary>
        /// Keyed by right id; if the config repeats an id, the later entry replaces the earlier one
        /// here while _allianceRightIds still receives both.
        /// </summary>
        private Dictionary<long, AllianceRightWod> _allianceRightsById = new Dictionary<long, AllianceRightWod>();
        private Dictionary<long, AllianceRankWod> _allianceRanks = new Dictionary<long, AllianceRankWod>();
        /// <summary>
        /// Right ids in config order; GetRightsIds returns this same list instance, so callers
        /// share it.
        /// </summary>
        private List<int> _allianceRightIds = new List<int>();
        /// <summary>
        /// After SetGameConfig this holds ranks in ascending RankValue order, so index 0 is the
        /// lowest rank and the last index is the highest.
        /// </summary>
        private List<AllianceRankWod> _allianceRankWods = new List<AllianceRankWod>();

        public override void SetGameConfig(GameConfigScriptable config)
        {
            base.SetGameConfig(config);

            for (int i = 0; i < GameConfig.AllianceRights.Length; i++)
            {
                AllianceRightWod allianceRightWod = GameConfig.AllianceRights[i];
                _allianceRightsById[allianceRightWod.Id] = allianceRightWod;
                _allianceRightIds.Add(allianceRightWod.Id);
            }
            for (int i = 0; i < GameConfig.AllianceRanks.Length; i++)
            {
                AllianceRankWod allianceRankWod = GameConfig.AllianceRanks[i];
                _allianceRanks[allianceRankWod.Id] = allianceRankWod;
                _allianceRankWods.Add(allianceRankWod);
            }
            // Subtracting the values orders ranks ascending, e.g. RankValues 3, 1, 2 become 1, 2,
            // 3.
            _allianceRankWods.Sort((a, b) => a.RankValue - b.RankValue);
        }

        public List<int> GetRightsIds() => _allianceRightIds;

        public string GetRightsName(int allianceRightId)
        {
            if (_allianceRightsById.ContainsKey(allianceRightId))
            {
                return _allianceRightsById[allianceRightId].Names;
            }
            // An unknown right id throws, whereas GetRankName and GetRankIcon return an empty
            // string for an unknown rank id.
            throw new NullReferenceException("no allianceRight found with id = " + allianceRightId);
        }

        public bool IsRightAvailableAtRank(int allianceRightId, int allianceRankId)
        {
            TargetWod rank = null;
            if (_allianceRightsById.ContainsKey(allianceRightId))
            {
                // Find returns null when no target entry carries this rank id, and an unknown
                // right id also leaves rank null, so both cases give false.
                rank = _allianceRightsById[allianceRightId].Ranks.Find(right => right.TargetWodId == allianceRankId);
            }
            return rank != null;
        }

        /// <summary>
        /// Returns a new list on each call, in ascending rank-value order inherited from
        /// _allianceRankWods.
        /// </summary>
        public List<int> GetRankIds()
        {
            List<int> allianceRankIds = new List<int>();
            for (int i = 0; i < _allianceRankWods.Count; i++)
            {
                allianceRankIds.Add(_allianceRankWods[i].Id);
            }
            return allianceRankIds;
        }

        public List<AllianceRankWod> GetRankWods() => _allianceRankWods;

        /// <summary>
        /// These min/max getters index the sorted list directly, so they throw
        /// ArgumentOutOfRangeException when the config has no ranks.
        /// </summary>
        public int GetRankMaxValue() => _allianceRankWods[_allianceRankWods.Count - 1].RankValue;

        public int GetRankMaxWodId() => _allianceRankWods[_allianceRankWods.Count - 1].Id;

        public int GetRankMinValue() => _allianceRankWods[0].RankValue;

        public AllianceRankWod GetRankWodById(int rankWodId)
        {
            if (_allianceRanks.TryGetValue(rankWodId, out AllianceRankWod rank))
            {
                return rank;
            }
            return null;
        }

        public int GetRankValueById(int rankWodId)
        {
            AllianceRankWod rank = GetRankWodById(rankWodId);
            // An unknown rank id yields 0 rather than null or an exception.
            return rank != null ? rank.RankValue : 0;
        }

        public string GetRankName(int allianceRankId)
        {
            if (_allianceRanks.ContainsKey(allianceRankId))
            {
                return _allianceRanks[allianceRankId].Names;
            }
            return string.Empty;
        }

        public string GetRankIcon(int allianceRankId)
        {
            if (_allianceRanks.ContainsKey(allianceRankId))
            {
                return _allianceRanks[allianceRankId].IconId;
            }
            return string.Empty;
        }

        /// <summary>
        /// these are just helper functions checking the rights of the current alliance rank.
        /// </summary>
        public bool CanPurchaseFromCatalog()
            => IsRightAvailableAtRank(AllianceSystem.AllianceHelper.AllianceRightIds.PurchaseFromAllianceStoreCatalog.Id,
                AllianceSystem.CurrentAllianceRankWodId);

        public bool CanLeaveAlliance()
            => IsRightAvailableAtRank(AllianceSystem.AllianceHelper.AllianceRightIds.LeaveTheAlliance.Id,
                AllianceSystem.CurrentAllianceRankWodId);


        public bool CanDisbandAlliance()
            => IsRightAvailableAtRank(AllianceSystem.AllianceHelper.AllianceRightIds.DisbandAlliance.Id,
                AllianceSystem.CurrentAllianceRankWodId);


        /// <summary>
        /// Requires both the kick right and a strictly higher rank value, e.g. current value 3 may
        /// kick rank value 2 but not another 3; an unknown current rank id counts as value 0.
        /// </summary>
        public bool CanKickMemberOfRank(int rankValue)
        {
            int currentRank = GetRankValueById(AllianceSystem.CurrentAllianceRankWodId);
            bool isHigherRank = currentRank > rankValue;

            return IsRightAvailableAtRank(AllianceSystem.AllianceHelper.AllianceRightIds.KickMembers.Id,
                AllianceSystem.CurrentAllianceRankWodId) && isHigherRank;
        }


        public bool CanChangeAllianceHeadline()
            => IsRightAvailableAtRank(AllianceSystem.AllianceHelper.AllianceRightIds.ChangeAllianceHeadline.Id,
                AllianceSystem.CurrentAllianceRankWodId);


        public bool CanManageAllianceInvites()
            => IsRightAvailableAtRank(AllianceSystem.AllianceHelper.AllianceRightIds.ManageAllianceInvites.Id,
                AllianceSystem.CurrentAllianceRankWodId);


        public bool CanSendMailToWholeAlliance()
         => IsRightAvailableAtRank(AllianceSystem.AllianceHelper.AllianceRightIds.SendMailToWholeAlliance.Id,
             AllianceSystem.CurrentAllianceRankWodId);


        /// <summary>
        /// A rankId of 0 checks the current player's rank; any other value checks whether that
        /// given rank id holds the promote right.
        /// </summary>
        public bool CanPromoteMembers(int rankId = 0)
        {
            if (rankId == 0)
            {
                return IsRightAvailableAtRank(AllianceSystem.AllianceHelper.AllianceRightIds.PromoteMembers.Id,
                AllianceSystem.CurrentAllianceRankWodId);
            }
            else
            {
                return IsRightAvailableAtRank(AllianceSystem.AllianceHelper.AllianceRightIds.PromoteMembers.Id,
                rankId);
            }
        }

        /// <summary>
        /// Same rule as CanPromoteMembers, applied to the demote right.
        /// </summary>
        public bool CanDemoteMembers(int rankId = 0)
        {
            if (rankId == 0)
            {
                return IsRightAvailableAtRank(AllianceSystem.AllianceHelper.AllianceRightIds.DemoteMembers.Id,
                AllianceSystem.CurrentAllianceRankWodId);
            } else
            {
                return IsRightAvailableAtRank(AllianceSystem.AllianceHelper.AllianceRightIds.DemoteMembers.Id,
                rankId);
            }
        }

        /// <summary>
        /// Converts each rank id that holds the right into its rank value and sorts the values
        /// ascending; an unknown right id gives an empty list, and a target id with no matching
        /// rank contributes 0.
        /// </summary>
        public List<int> GetAllRankValuesForRight(int allianceRightId)
        {
            var ranksWithGivenRight = new List<int>();

            if (_allianceRightsById.ContainsKey(allianceRightId))
            {
                // Each index reads the right again through the dictionary, so the list is the
                // right's Ranks collection from config.
                for (int i = 0; i < _allianceRightsById[allianceRightId].Ranks.Count; i++)
                {
                    int target = GetRankValueById(_allianceRightsById[allianceRightId].Ranks[i].TargetWodId);
                    ranksWithGivenRight.Add(target);
                }
            }
            ranksWithGivenRight.Sort();
            return ranksWithGivenRight;
        }

        /// <summary>
        /// Like the other single-right helpers, this checks the current rank id supplied by
        /// AllianceSystem.
        /// </summary>
        public bool CanChangeAllianceNameAndTag()
        => IsRightAvailableAtRank(AllianceSystem.AllianceHelper.AllianceRightIds.ChangeAllianceNameAndTag.Id,
            AllianceSystem.CurrentAllianceRankWodId);

        public bool CanChangeAllianceSymbol()
        => IsRightAvailableAtRank(AllianceSystem.AllianceHelper.AllianceRightIds.ChangeAllianceSymbol.Id,
            AllianceSystem.CurrentAllianceRankWodId);
    }
}
