/*
 * Footer of the rank-change screen, with a description label and apply and discard buttons. The
 * owning screen calls the OnSelectionChanged delegate on these parameters. The footer attaches to
 * that delegate in InitializeData and rewrites the description and the apply button state on each
 * selection. Apply runs the owner's OnApply, and discard closes the active screen.
 */
using ElroRia.Millenium.Scripts.Alliance.Metadata;
using ElroRia.Moonshots.Shared;
using System;
using UnityEngine;

namespace ElroRia.Millenium.Scripts.Alliance.Widgets.RankChangeScreen
{
    internal class RankChangeFooter : Widget<RankChangeFooterParameters>
    {
        [SerializeField] [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent DescriptionLabel;

        [SerializeField] [SlotConstrain(typeof(DefaultButtonWidget))]
        protected DefaultButtonSlotContent ApplyButton;

        [SerializeField] [SlotConstrain(typeof(DefaultButtonWidget))]
        protected DefaultButtonSlotContent DiscardButton;

        public LocalizationKey PromoteTextKey;
        public LocalizationKey DemoteTextKey;

        #region Widget Setup

        protected override IPromise InitializeData()
        {
            // Adds to the delegate rather than replacing it, so any handlers already attached stay
            // in place.
            Model.OnSelectionChanged += OnSelectionChanged;

            return Promise.All(
                SpawnContentInLayout(DescriptionLabel, DescriptionLabel.Parameters),
                SpawnContentInLayout(ApplyButton, ApplyButton.Parameters),
                SpawnContentInLayout(DiscardButton, DiscardButton.Parameters));
        }


        public override void OnInitialized()
        {
            base.OnInitialized();

            // Button actions are set after spawning because they need the spawned button widgets.
            ApplyButton.As<DefaultButtonWidget>().SetAction(Model.OnApply);
            DiscardButton.As<DefaultButtonWidget>().SetAction(OnDiscard);
        }

        #endregion

        #region Events

        private void OnDiscard()
        {
            EventsManager.SendEvent(new CloseActiveScreen());
        }

        private void OnSelectionChanged(AllianceRankWod selectedRankWod, AllianceRankWod oldRankWod)
        {
            // With old rank 2: selecting 4 gives the promote text with the player name and 4,
            // selecting 1 gives the demote text with the name, 1 and 2, and selecting 2 clears the
            // label.
            if (selectedRankWod.RankValue > oldRankWod.RankValue)
            {
                DescriptionLabel.As<LabelWidget>().SetText(PromoteTextKey, Model.PlayerName, selectedRankWod.RankValue);
            }
            else if (selectedRankWod.RankValue < oldRankWod.RankValue)
            {
                DescriptionLabel.As<LabelWidget>().SetText(DemoteTextKey, Model.PlayerName, selectedRankWod.RankValue, oldRankWod.RankValue);
            }
            else
            {
                DescriptionLabel.As<LabelWidget>().SetText(string.Empty);
            }

            // Apply is only interactable when the selected rank object differs from the member's
            // current one.
            ApplyButton.As<DefaultButtonWidget>().Interactable = selectedRankWod != oldRankWod;
        }

        #endregion
    }

    [Serializable]
    internal class RankChangeFooterParameters : WidgetParameters
    {
        public string PlayerName;
        public Action OnApply;
        /// <summary>
        /// Invoked with the newly checked rank first and the member's current rank second.
        /// </summary>
        public Action<AllianceRankWod, AllianceRankWod> OnSelectionChanged;
    }
}
