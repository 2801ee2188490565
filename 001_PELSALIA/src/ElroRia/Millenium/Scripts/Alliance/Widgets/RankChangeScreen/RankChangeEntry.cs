/*
 * One selectable row of the rank-change list: a checkbox labelled with a rank name, plus an icon
 * comparing that rank with the target player's current rank. InitializeData chooses the icon
 * sprite and colour. OnInitialized runs once the children exist and applies the checkbox enabled
 * state and the downward flip. SetCheckedState lets the owning screen drive the checkbox from
 * outside.
 */
using ElroRia.Millenium.Scripts.Alliance.Metadata;
using ElroRia.Moonshots.Shared;
using MoonshotsShared.UI.Widgets.CheckBox;
using System;
using UnityEngine;

namespace ElroRia.Millenium.Scripts.Alliance.Widgets.RankChangeScreen
{
    internal class RankChangeEntry : Widget<RankChangeEntryParameters>
    {
        [SerializeField] [SlotConstrain(typeof(CheckBoxWidget))]
        protected CheckBoxSlotContent CheckBox;

        [SerializeField] [SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent DirectionIcon;

        public ColorReference EqualColor;
        public ColorReference CrossColor;
        public ColorReference UpArrowColor;
        public ColorReference DownArrowColor;
        
        /// <summary>
        /// Sprite ids for the icon states; the single arrow sprite serves both the up and the down
        /// direction.
        /// </summary>
        public string ArrowSpriteId = string.Empty;
        public string EqualSpriteId = string.Empty;
        public string CrossSpriteId = string.Empty;

        #region Widget Setup

        protected override IPromise InitializeData()
        {
            CheckBox.Parameters.InitialState = Model.Selected;
            // The new checkbox state is ignored; the row only reports its rank, so the owner
            // decides which row ends up checked.
            CheckBox.Parameters.OnStateChanged = b => Model.OnChecked(Model.Rank);
            CheckBox.Parameters.LabelText = Model.RankLocaKey;

            // With a target rank value of 2: value 2 shows the equal sprite, 3 the arrow in the up
            // colour, and 1 the arrow in the down colour.
            if (Model.Rank.RankValue == Model.TargetPlayerRank.RankValue)
            {
                DirectionIcon.Parameters.SpriteId = EqualSpriteId;
                DirectionIcon.Parameters.Color = EqualColor;
            }
            else if (Model.Rank.RankValue > Model.TargetPlayerRank.RankValue)
            {
                DirectionIcon.Parameters.SpriteId = ArrowSpriteId;
                DirectionIcon.Parameters.Color = UpArrowColor;
            }
            else if (Model.Rank.RankValue < Model.TargetPlayerRank.RankValue)
            {
                DirectionIcon.Parameters.SpriteId = ArrowSpriteId;
                DirectionIcon.Parameters.Color = DownArrowColor;
            }

            // A disabled row shows the cross, overriding whichever direction was chosen above.
            if (!Model.Enabled)
            {
                DirectionIcon.Parameters.SpriteId = CrossSpriteId;
                DirectionIcon.Parameters.Color = CrossColor;
            }

            return Promise.All(SpawnContentInLayout(CheckBox, CheckBox.Parameters),
                SpawnContentInLayout(DirectionIcon, DirectionIcon.Parameters));
        }

        public override void OnInitialized()
        {
            base.OnInitialized();

            CheckBox.As<CheckBoxWidget>().SetEnabled(Model.Enabled);

            if (Model.Rank.RankValue < Model.TargetPlayerRank.RankValue)
            {
                // Down rows reuse the arrow sprite mirrored vertically; this needs the spawned
                // image, so it runs here rather than in InitializeData.
                DirectionIcon.As<ImageWidget>().transform.localScale = new Vector3(1, -1, 1);
            }
        }

        #endregion

        #region Public Methods

        public void SetCheckedState(bool state)
        {
            CheckBox.As<CheckBoxWidget>().SetState(state);
        }

        #endregion
    }

    [Serializable]
    public class RankChangeEntryParameters : WidgetParameters
    {
        public AllianceRankWod Rank;
        public LocalizationKey RankLocaKey;
        public bool Enabled;
        public bool Selected;
        public AllianceRankWod TargetPlayerRank;
        /// <summary>
        /// Called with this row's Rank whenever its checkbox changes state.
        /// </summary>
        public Action<AllianceRankWod> OnChecked;
    }
}
