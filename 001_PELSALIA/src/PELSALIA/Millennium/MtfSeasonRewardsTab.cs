/*
 * A tab that lists one reward row per leaderboard bracket of the current season type.
 * InitializeData first builds every row's parameters, then runs the base initialization, then
 * spawns the list. Each row shows the rank range and one icon per reward, and its button opens the
 * helper's season reward dialog for that bracket.
 */
using System.Collections.Generic;
using UnityEngine;
using ElroRia.Moonshots.Shared;
using ElroRia.Millennium;
using PELSALIA.Millennium;

namespace PELSALIA.Millennium
{
    public class MtfSeasonRewardsTab : TabWidget<MtfScreenParameters>
    {
        [SerializeField, SlotConstrain(typeof(EntryList))]
        protected EntryListSlotContent SeasonRewards;

        private MtfSystem _mtfSystem;

        #region Unity lifecycle

        [SerializeField]
        private LocalizationKey _okKey;
        protected override void Awake () {
            _mtfSystem = Systems.Get<MtfSystem>();       
            base.Awake ();
        }
        protected override IPromise InitializeData() {
            // The entry parameters must be in place before the list is spawned, because the list
            // is spawned from these parameters.
            SeasonRewards.Parameters.EntriesParameters = GetSeasonRewards();
            // Sequence waits for the base initialization before spawning the list, and
            // PostConstruct runs only after both.
            return Promise.Sequence(
                () => base.InitializeData(),
                () => SpawnContentInLayout(SeasonRewards, SeasonRewards.Parameters))
                .Then(PostConstruct);
        }

        private void PostConstruct () {
            UpdateContent ();
        }

        private void UpdateContent() {
        }

        LabelWithImageParameters Params (string text, string spriteId = null) {
            return new LabelWithImageParameters (text, spriteId);
        }
        #endregion
        #region Parameters
        /// <summary>
        /// Regional reads the solo leaderboards; any other type reads the alliance leaderboards.
        /// Each index yields one row parameter object.
        /// </summary>
        protected List<object> GetSeasonRewards()
        {
            var rewards = new List<object>();
            if (Model.Type == MtfSeasonType.Regional)
            {
                for (int i = 0; i < _mtfSystem.MtfSoloLeaderboards.Count; i++)
                {
                    rewards.Add(GetSeasonRewardParams(i));
                }
            }
            else
            {
                for (int i = 0; i < _mtfSystem.MtfAllianceLeaderboards.Count; i++)
                {
                    rewards.Add(GetSeasonRewardParams(i));
                }
            }
            return rewards;
        }

        /// <summary>
        /// Alliance reads the alliance leaderboards and any other type reads the solo ones, so
        /// index must be in range for that list.
        /// </summary>
        private MtfSeasonRewardEntryParameters GetSeasonRewardParams(int index)
        {
            MtfLeaderboardsRanksWod ranks;
            if (Model.Type == MtfSeasonType.Alliance)
            {
                ranks = _mtfSystem.MtfAllianceLeaderboards[index].Ranks;
            }
            else
            {
                ranks = _mtfSystem.MtfSoloLeaderboards[index].Ranks;
            }
            // Rewards are looked up for the bracket's UpperInclusive rank, and each key becomes
            // one icon sprite id.
            var rewards = _mtfSystem.Helper.GetRewards(Model.Type, ranks.UpperInclusive);

            var icons = new List<string>();
            foreach(var resourceId in rewards.Keys)
            {
                icons.Add(_mtfSystem.Helper.GetRewardSpriteId(resourceId));
            }

            // Both texts are resolved now and captured by the action, while _okKey.Text() inside
            // the lambda is evaluated only when the button is pressed.
            var title = Systems.Get<LocalizationSystem>().Text("mtf_reward_dialog_title_milestone");
            var forWinning = Systems.Get<LocalizationSystem>().Text("mtf_reward_dialog_msg_solo_reward");

            var parameters = new MtfSeasonRewardEntryParameters
            {
                Action = () => _mtfSystem.Helper.ShowSeasonRewardDialog(
                                                        Model.Type,
                                                        title,
                                                        forWinning,
                                                        ranks.UpperInclusive,
                                                        _okKey.Text()),
                Text = ranks.UpperInclusive + ((ranks.UpperInclusive != ranks.LowerInclusive) ? " - " + ranks.LowerInclusive : string.Empty),

                IconIds = icons
            };
            return parameters;
        }
        #endregion

        #region  Handle Events

        protected override void AddListeners() {
            base.AddListeners ();
        }

        protected override void RemoveListeners() {
            base.RemoveListeners ();
        }
        #endregion
    }
}
