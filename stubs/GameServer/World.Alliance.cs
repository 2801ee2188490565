// Stand-in for the game's server: the alliances, their members, ranks, applicants, funds, store and wish list.
using System;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Alliance;
using ElroRia.Millenium.Consumables.Metadata;
using ElroRia.Moonshots.Millenium.Consumables.Metadata;
using ProtoAlliance = Com.Elroria.Millennium.Protobuf.Alliance.Alliance;

namespace GameServer
{
    public class AllianceState
    {
        public long Id;
        public string Name;
        public string Tag;
        public string Description;
        public string Headline;
        public int LanguageWodId;
        public int SymbolWodId;
        public OpenRecruitmentOption Recruitment = OpenRecruitmentOption.Open;
        public long LeaderId;
        /// <summary>
        /// Member ids in the order they came in.
        /// </summary>
        public readonly List<long> Members = new List<long>();
        public readonly List<long> Applicants = new List<long>();
        /// <summary>
        /// Players invited by the alliance's officers; an invited player joins even a closed one.
        /// </summary>
        public readonly List<long> Invited = new List<long>();
        /// <summary>
        /// The members' open requests for help on their running tasks.
        /// </summary>
        public readonly List<HelpRequest> Helps = new List<HelpRequest>();
        /// <summary>
        /// Alliances and players the officers blocked; a blocked player may not join or apply.
        /// </summary>
        public readonly List<long> BlockedAlliances = new List<long>();
        public readonly List<long> BlockedPlayers = new List<long>();
        /// <summary>
        /// The alliance's funds, which pay the catalog's prices (the members see them as a stat).
        /// </summary>
        public double Funds;
        /// <summary>
        /// The alliance store: consumable id to the number the alliance holds for its members.
        /// </summary>
        public readonly Dictionary<int, long> Store = new Dictionary<int, long>();
        /// <summary>
        /// The wish list: catalog item id to the members who wish for it.
        /// </summary>
        public readonly Dictionary<int, List<long>> Wishes = new Dictionary<int, List<long>>();
    }

    public class HelpRequest
    {
        public long MemberId;
        public PlayerState.TimedTask Task;
        public bool IsResearch;
        public readonly List<long> Helpers = new List<long>();
    }

    public partial class World
    {
        /// <summary>
        /// The alliance ranks from lowest to highest: rank ids (the balancing's AllianceRanks ids)
        /// whose value is their place; the last is the leader's.
        /// </summary>
        public static readonly int[] AllianceRanks = { 1, 2, 3, 4, 5 };
        public const int MaxAllianceMembers = 50;

        private readonly Dictionary<long, AllianceState> _alliances = new Dictionary<long, AllianceState>();
        /// <summary>From the world's id base, as the players' ids: the chat's alliance channels are named by it. Counted
        /// from AllianceIdsFrom above it, clear of the players' ids: the mail's member picker takes a member whose id is the
        /// alliance's for the whole alliance.</summary>
        private long _lastAllianceId;
        public const long AllianceIdsFrom = 5000;

        public static int LeaderRank { get { return AllianceRanks[AllianceRanks.Length - 1]; } }
        public static int LowestRank { get { return AllianceRanks[0]; } }

        /// <summary>
        /// The stores whose prices the alliance pays from its funds (the catalog, which stocks the
        /// alliance store) and a member pays to take an item out of the alliance store.
        /// </summary>
        public int AllianceCatalogId { get; private set; }
        public int AllianceStoreId { get; private set; }

        /// <summary>
        /// The price of one in the given store, or null when that store does not sell it.
        /// </summary>
        public ConsumableStoreWod StorePrice(int consumableId, int storeId)
        {
            ConsumableWod consumable = FindConsumable(consumableId);
            return consumable == null || consumable.ConsumableStores == null ? null : consumable.ConsumableStores.Find(store => store.TargetStoreWodId == storeId);
        }

        public static int RankValue(int rankWodId)
        {
            return Array.IndexOf(AllianceRanks, rankWodId);
        }

        public List<AllianceState> Alliances()
        {
            return new List<AllianceState>(_alliances.Values);
        }

        public AllianceState FindAlliance(long id)
        {
            AllianceState alliance;
            return _alliances.TryGetValue(id, out alliance) ? alliance : null;
        }

        /// <summary>
        /// The players whose name holds the pattern; without one, the alliance's applicants and invited players.
        /// </summary>
        public List<PlayerState> FindPlayers(string namePattern, AllianceState alliance)
        {
            List<PlayerState> found = new List<PlayerState>();
            foreach (PlayerState player in _players.Values)
            {
                if (string.IsNullOrEmpty(namePattern) ? alliance.Applicants.Contains(player.Id) || alliance.Invited.Contains(player.Id)
                    : player.Name.IndexOf(namePattern, StringComparison.OrdinalIgnoreCase) >= 0)
                    found.Add(player);
            }
            return found;
        }

        public bool AllianceNameTaken(string name, string tag)
        {
            foreach (AllianceState alliance in _alliances.Values)
            {
                if (string.Equals(alliance.Name, name, StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(alliance.Tag, tag, StringComparison.OrdinalIgnoreCase))
                    return true;
            }
            return false;
        }

        public AllianceState CreateAlliance(PlayerState leader, string name, string tag, string description, int languageWodId, int symbolWodId)
        {
            AllianceState alliance = new AllianceState
            {
                Id = ++_lastAllianceId,
                Name = name,
                Tag = tag,
                Description = description,
                LanguageWodId = languageWodId,
                SymbolWodId = symbolWodId
            };
            _alliances[alliance.Id] = alliance;
            AddMember(alliance, leader, LeaderRank);
            leader.HasEverCreatedAlliance = true;
            return alliance;
        }

        public void AddMember(AllianceState alliance, PlayerState player, int rankWodId)
        {
            alliance.Applicants.Remove(player.Id);
            alliance.Invited.Remove(player.Id);
            alliance.Members.Add(player.Id);
            if (rankWodId == LeaderRank)
                alliance.LeaderId = player.Id;
            player.AllianceId = alliance.Id;
            player.AllianceRankWodId = rankWodId;
            player.HasEverBeenInAlliance = true;
        }

        public void RemoveMember(AllianceState alliance, PlayerState player)
        {
            alliance.Members.Remove(player.Id);
            alliance.Helps.RemoveAll(help => help.MemberId == player.Id);
            player.AllianceId = 0;
            player.AllianceRankWodId = 0;
        }

        public void Disband(AllianceState alliance)
        {
            foreach (long id in alliance.Members.ToArray())
                RemoveMember(alliance, Find(id));
            _alliances.Remove(alliance.Id);
        }

        public ProtoAlliance ToMessage(AllianceState alliance)
        {
            return new ProtoAlliance
            {
                AllianceId = alliance.Id,
                AllianceName = alliance.Name,
                AllianceTag = alliance.Tag,
                AllianceDescription = alliance.Description,
                AllianceHeadline = alliance.Headline,
                AllianceLanguageWodId = alliance.LanguageWodId,
                AllianceSymbolWodId = alliance.SymbolWodId,
                AllianceOpenRecruitment = alliance.Recruitment,
                AllianceLeader = ToMessage(Find(alliance.LeaderId)),
                AllianceSize = new AllianceSize { CurrentAllianceSize = alliance.Members.Count },
                AllianceStats = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>()
            };
        }

        public Com.Elroria.Millennium.Protobuf.Player.Player ToMessage(PlayerState player)
        {
            return new Com.Elroria.Millennium.Protobuf.Player.Player { Id = player.Id, Name = player.Name, AllianceId = player.AllianceId };
        }

        public AllianceMember ToMember(PlayerState player)
        {
            // Any member but the leader may take the lead.
            return new AllianceMember { Player = ToMessage(player), RankWodId = player.AllianceRankWodId, EligibleToBeAllianceLeader = player.AllianceRankWodId != LeaderRank };
        }
    }
}
