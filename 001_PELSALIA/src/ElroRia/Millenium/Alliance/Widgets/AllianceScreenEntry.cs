/*
 * A list entry for one alliance screen category: its label shows the category's localized title,
 * and its button performs that category's action through the alliance manage handler.
 */
using PELSALIA.Millennium;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Alliance.Widgets
{
    public class AllianceScreenEntryParameters : WidgetParameters
    {
        public AllianceScreenCategoryType CategoryType;

        public AllianceScreenEntryParameters(AllianceScreenCategoryType categoryType)
        {
            CategoryType = categoryType;
        }

        /// <summary>
        /// Leaves CategoryType at its enum default.
        /// </summary>
        public AllianceScreenEntryParameters()
        {
        }
    }

    public class AllianceScreenEntry : ListEntry<AllianceScreenEntryParameters>
    {
        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent Title;

        [SerializeField]
        [SlotConstrain(typeof(DefaultButtonWidget))]
        protected DefaultButtonSlotContent Button;

        [SerializeField]
        [SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent CheckmarkIcon;

        protected override IPromise InitializeData()
        {
            Button.Parameters.Action = OnEntryButton;
            Title.Parameters.LocalizedText = Systems.Get<AllianceSystem>()
                .AllianceManageHandler.GetLocalizedAllianScreenTitle(Model.CategoryType);

            // All three spawn calls run while the arguments are built, so they start together
            // rather than one after another, and the returned promise waits on all of them.
            return Promise.All(SpawnContentInLayout(Title, Title.Parameters),
                SpawnContentInLayout(Button, Button.Parameters),
                SpawnContentInLayout(CheckmarkIcon, CheckmarkIcon.Parameters));
        }

        private void OnEntryButton()
        {
            // Resolves the alliance system on each press rather than keeping a reference to it.
            Systems.Get<AllianceSystem>().AllianceManageHandler.PerformActionByAllianceScreenCategoryType(Model.CategoryType);
        }
    }
}
