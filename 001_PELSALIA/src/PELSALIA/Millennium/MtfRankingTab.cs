/*
 * Shows the current season leaderboard, listing players for the Regional type and alliances for
 * every other type. On initialization it asks MtfSystem for the matching rankings. The answer
 * arrives as a CurrentMtfSeasonUpdatedEvent, which rebuilds the entry parameter list and pushes it
 * into the entry list widget. An MtfRankingsUpdateNecessaryEvent triggers the same request again.
 * The listeners are registered as early as Awake.
 */
using Com.Elroria.Millennium.Protobuf.Mtf;
using ElroRia.Millenium.Mail.Widgets;
using UnityEngine;
using ElroRia.Moonshots.Shared;
using System.Collections.Generic;

namespace PELSALIA.Millennium
{
    public class MtfRankingTab : TabWidget<MtfScreenParameters>
    {
        private MtfSystem _mtfSystem;
        /// <summary>
        /// MtfSystem is cached before base.Awake runs, and the listeners are registered at this
        /// point, so events that arrive before initialization still reach the tab.
        /// </summary>
        protected override void Awake()
        {
            _mtfSystem = Systems.Get<MtfSystem>();
            base.Awake();

            AddListeners();
        }

        [SerializeField, SlotConstrain(typeof(LabelWithImageListEntry))] protected LabelWithImageListEntrySlotContent RankHeader;
        [SerializeField, SlotConstrain(typeof(EntryList))] protected EntryListSlotContent RankEntries;

        protected override IPromise InitializeData()
        {
            // Sets the second label of the header; the Alliance type gets the alliance key and
            // every other type gets the player key.
            RankHeader.Parameters.LabelParameters[1].LabelParameters.LocId = Model.Type == MtfSeasonType.Alliance ? _allianceLocalizationKey : _playerLocalizationKey;

            // The base is initialized first, then the header is spawned, then the entry list.
            return Promise.Sequence(() => base.InitializeData(), () => SpawnContentInLayout(RankHeader, RankHeader.Parameters), () =>
                SpawnContentInLayout(RankEntries, RankEntries.Parameters));
        }

        [SerializeField] private LocalizationKey _allianceLocalizationKey;
        [SerializeField] private LocalizationKey _playerLocalizationKey;

        /// <summary>
        /// Wraps a text and an optional sprite id into header label parameters.
        /// </summary>
        private LabelWithImageParameters Params(string text, string spriteId = null)
        {
            return new LabelWithImageParameters(text, spriteId);
        }

        protected void UpdateRankEntries(MtfSeason season)
        {
            // The list is replaced before the null checks, so a null season or a null player list
            // leaves an empty list and clears the rows.
            RankEntries.Parameters.EntriesParameters = new List<object>();
            if (season == null) return;
            if (season.Players == null) return;

            var players = season.Players;
            for (var i = 0; i < players.Count; i++)
            {
                var entry = players[i];
                // Each row receives the server position, the player name and the total points as a
                // string.
                RankEntries.Parameters.EntriesParameters.Add(new MtfRankingEntryParameters().Set(entry.Position, entry.Player.Name, "" + entry.TotalPoints));
            }
        }

        protected void UpdateAlliancesRankEntries(MtfSeason season)
        {
            RankEntries.Parameters.EntriesParameters = new List<object>();
            if (season == null) return;
            if (season.Alliances == null) return;

            var alliances = season.Alliances;
            for (var i = 0; i < alliances.Count; i++)
            {
                var entry = alliances[i];
                RankEntries.Parameters.EntriesParameters.Add(new MtfRankingEntryParameters().Set(entry.Position, entry.Alliance.AllianceName, "" + entry.TotalPoints));
            }
        }

        public override void OnInitialized()
        {
            base.OnInitialized();
                        
            // Regional requests player rankings; any other type requests alliance rankings.
            if (Model.Type == MtfSeasonType.Regional)
            {
                _mtfSystem.QueryCurrentSeasonRankings();
            }
            else
            {
                _mtfSystem.QueryCurrentSeasonAlliancesRankings();
            }
        }

        private void OnCurrentSeasonUpdated(CurrentMtfSeasonUpdatedEvent eventData)
        {
            if (Model.Type == MtfSeasonType.Regional)
            {
                UpdateRankEntries(eventData.Season);
            }
            else
            {
                UpdateAlliancesRankEntries(eventData.Season);
            }

            // Pushes the rebuilt list into the spawned EntryList, because changing Parameters
            // alone does not refresh the rows.
            RankEntries.As<EntryList>().UpdateData(RankEntries.Parameters);
        }

        private void OnMtfRankingsUpdateNecessary(MtfRankingsUpdateNecessaryEvent data)
        {
            // Requests the rankings matching the tab type.
            if (Model.Type == MtfSeasonType.Regional)
            {
                _mtfSystem.QueryCurrentSeasonRankings();
            }
            else
            {
                _mtfSystem.QueryCurrentSeasonAlliancesRankings();
            }
        }

        protected override void AddListeners()
        {
            // Registers both handlers through one chained call; RemoveListeners removes them all
            // together.
            this.Listeners()
                .Add<MtfRankingsUpdateNecessaryEvent>(OnMtfRankingsUpdateNecessary)
                .Add<CurrentMtfSeasonUpdatedEvent>(OnCurrentSeasonUpdated);

            base.AddListeners();
        }

        protected override void RemoveListeners()
        {
            this.Listeners()
                .RemoveAll();

            base.RemoveListeners();
        }
    }
}
