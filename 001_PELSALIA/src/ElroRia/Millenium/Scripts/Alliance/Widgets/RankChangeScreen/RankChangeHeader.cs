/*
 * Header of the rank-change screen showing the target member's name, might and icon. It finds the
 * member by MemberId through the alliance system and fills those slots. All five slots then spawn
 * in parallel; the title and description keep their inspector parameters.
 */
using ElroRia.Millenium.Alliance;
using ElroRia.Moonshots.Shared;
using System;
using UnityEngine;

namespace ElroRia.Millenium.Scripts.Alliance.Widgets.RankChangeScreen
{
    public class RankChangeHeader : Widget<RankChangeHeaderParameters>
    {
        [SerializeField][SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent TitleLabel;

        [SerializeField][SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent PlayerName;          // PLAYER NAME:  { Player Name }

        [SerializeField][SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent PlayerMight;

        [SerializeField][SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent PlayerIcon;

        [SerializeField][SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent DescriptionLabel;

        #region Widget Setup

        protected override IPromise InitializeData()
        {
            // MemberId must belong to a known alliance member, since the result is used below
            // without a null check.
            var member = Systems.Get<AllianceSystem>().AllianceMemberHandler.GetAllianceMemeberById(Model.MemberId);

            PlayerName.Parameters.Text = member.Player.Name;
            // Might becomes display text through the localization system's number formatting.
            PlayerMight.Parameters.Text = Systems.Get<LocalizationSystem>().Number(member.Might, 0);
            // The member's own player image, as on the members list.
            PlayerIcon.Parameters.SpriteId = Systems.Get<AllianceSystem>().AllianceRecruitmentHandler.GetMemberIconId(member.Player.Icon);


            return Promise.All(
                SpawnContentInLayout(TitleLabel, TitleLabel.Parameters),
                SpawnContentInLayout(PlayerName, PlayerName.Parameters),
                SpawnContentInLayout(PlayerMight, PlayerMight.Parameters),
                SpawnContentInLayout(PlayerIcon, PlayerIcon.Parameters),
                SpawnContentInLayout(DescriptionLabel, DescriptionLabel.Parameters));
        }

        #endregion
    }

    [Serializable]
    public class RankChangeHeaderParameters : WidgetParameters
    {
        public long MemberId;
        public RankChangeHeaderParameters() { }
        /// <summary>
        /// Lets the screen pass just the member id; the parameterless constructor keeps the type
        /// constructible without arguments.
        /// </summary>
        public RankChangeHeaderParameters(long memberId) { MemberId = memberId; }
    }
}
