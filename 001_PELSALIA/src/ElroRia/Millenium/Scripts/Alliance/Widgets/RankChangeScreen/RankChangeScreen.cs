/*
 * Lets a player pick a new rank for an alliance member and submit it. InitializeData builds one
 * entry per offered rank, remembers the member's current rank in _prevRank and wires the footer
 * parameters. After all children spawn, OnInitialized checks the current rank, which syncs the
 * rows and the footer. Each checkbox click goes through OnRankChecked, which tells the footer.
 * OnApply sends the change for the last checked rank and closes the screen.
 */
using ElroRia.Millenium.Scripts.Alliance.Metadata;
using ElroRia.Millenium.UI.Widgets.Screens;
using ElroRia.Moonshots.Shared;
using System;
using System.Collections.Generic;
using PELSALIA.Millennium;
using ElroRia.Millenium.Alliance;
using UnityEngine;

namespace ElroRia.Millenium.Scripts.Alliance.Widgets.RankChangeScreen
{
    public class RankChangeScreen : ScreenWidget<RankChangeScreenParameters>
    {
        [SerializeField][SlotConstrain(typeof(ScreenTitleBar))]
        protected StringSlotContent TitleBar;

        [SerializeField][SlotConstrain(typeof(RankChangeHeader))]
        protected SlotContent Header;                       // HEADER

        [SerializeField][SlotConstrain(typeof(EntryList))]
        protected EntryListSlotContent RankEntries;              // RANK ENTRIES

        [SerializeField][SlotConstrain(typeof(RankChangeFooter))]
        protected SlotContent Footer;                       // FOOTER

        public LocalizationKey TitleTextKey;
        /// <summary>
        /// Indexed in step with the list from GetRankWods, so it needs at least as many keys, in
        /// the same order.
        /// </summary>
        public LocalizationKey[] RankName;

        #region Private Variables

        private RankChangeFooterParameters _footerParams;
        /// <summary>
        /// The target member's rank when the screen opened; set in GetEntryParameters and used as
        /// the baseline for every comparison.
        /// </summary>
        private AllianceRankWod _prevRank;
        private AllianceRankWod _checkedRank;
        private AllianceSystem _allianceSystem;

        #endregion

        #region Widget Setup

        protected override IPromise InitializeData()
        {
            _allianceSystem = Systems.Get<AllianceSystem>();
            TitleBar.Parameters.Text = TitleTextKey.Text();
            // Sets _prevRank as a side effect, which the entries rely on and OnInitialized later
            // uses.
            RankEntries.Parameters.EntriesParameters = GetEntryParameters();

            var other = _allianceSystem.AllianceMemberHandler.GetAllianceMemeberById(Model.MemberId);

            _footerParams = new RankChangeFooterParameters
            {
                PlayerName = other.Player.Name,
                OnApply = OnApply
            };

            return Promise.All(
                SpawnContentInLayout(TitleBar, TitleBar.Parameters),
                SpawnContentInLayout(Header, new RankChangeHeaderParameters(Model.MemberId)),
                SpawnContentInLayout(RankEntries, RankEntries.Parameters),
                SpawnContentInLayout(Footer, _footerParams));
        }

        public override void OnInitialized()
        {
            base.OnInitialized();

            // Runs after the spawns so the entry widgets and the footer's handler exist; it checks
            // the current rank's row and lets the footer clear its text and disable apply.
            OnRankChecked(_prevRank);
        }
        #endregion

        #region Private Methods

        private List<object> GetEntryParameters()
        {
            var entryParams = new List<object>();

            var ownMember = _allianceSystem.AllianceMemberHandler.GetOwnAllianceMember();
            var ownWod = ownMember != null ? _allianceSystem.AllianceRightsRankHandler.GetRankWodById(ownMember.RankWodId) : null;
            
            var targetMember = _allianceSystem.AllianceMemberHandler.GetAllianceMemeberById(Model.MemberId);
            _prevRank = targetMember != null ? _allianceSystem.AllianceRightsRankHandler.GetRankWodById(targetMember.RankWodId) : null;

            // Unless both the own member and the target's rank are found, the list stays empty.
            if (_prevRank != null && ownMember != null)
            {
                var rankWods = _allianceSystem.AllianceRightsRankHandler.GetRankWods();
                var maxValue = _allianceSystem.AllianceRightsRankHandler.GetRankMaxValue();

                for (var i = 0; i < rankWods.Count; i++)
                {
                    // Ranks whose value is at or above the maximum are never offered.
                    if (rankWods[i].RankValue >= maxValue)
                        continue;

                    var rankEntry = new RankChangeEntryParameters
                    {
                        Rank = rankWods[i],
                        TargetPlayerRank = _prevRank,
                        OnChecked = OnRankChecked,
                        
                        Enabled = (rankWods[i].RankValue < ownWod.RankValue) && 
                                  ((_prevRank.RankValue < ownWod.RankValue) || (ownMember.Player.Id == Model.MemberId)) && 
                                  (_prevRank.RankValue != maxValue),
                                      
                        Selected = rankWods[i].RankValue == _prevRank.RankValue,
                        RankLocaKey = RankName[i]
                    };

                    // Inserting at the front reverses the order, so the highest offered rank comes
                    // first.
                    entryParams.Insert(0, rankEntry);
                }
            }

            return entryParams;
        }

        #endregion

        #region Event Functions

        private void OnRankChecked(AllianceRankWod rank)
        {
            // Works as a radio group: only rows whose rank value matches the clicked one stay
            // checked.
            for (var i = 0; i < RankEntries.As<EntryList>().GetEntryCount(); i++)
            {
                var entry = (RankChangeEntry)RankEntries.As<EntryList>().GetEntryWidget(i);
                entry.SetCheckedState(entry.Model.Rank.RankValue == rank.RankValue);
            }
            _checkedRank = rank;
            _footerParams.OnSelectionChanged?.Invoke(rank, _prevRank);
        }

        private void OnApply()
        {
            // Nothing is sent until some rank has been checked.
            if (_checkedRank == null) 
                return;

            EventsManager.SendEvent(new ChangeAllianceMemberRankEvent().Set(
                Systems.Get<AllianceSystem>().AllianceId, Model.MemberId, _checkedRank.Id));
            
            EventsManager.SendEvent(new CloseActiveScreen());
        }
        
        #endregion
    }

    [Serializable]
    public class RankChangeScreenParameters : ScreenParameters
    {
        public long MemberId;
    }
}
