/*
 * Details screen for a single rank. It shows the rank's name, a description widget with its
 * promotion and demotion texts, and a list with one row per right. Each row gets a new parameters
 * object that pairs a right id with this screen's rank id, so every row checks the same rank.
 */
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Alliance.Widgets.ViewRankScreen
{
    public class ViewRankDetailsScreen : ScreenWidget<AllianceViewRankParameters>
    {
        #region LayoutSlots

        [SerializeField]
        [SlotConstrain(constrainType: typeof(ScreenTitleBarBase))]
        protected StringSlotContent TitleBar;

        [SerializeField]
        [SlotConstrain(constrainType: typeof(SectionTitle))]
        protected SectionTitleSlotContent Name;

        [SerializeField]
        [SlotConstrain(constrainType: typeof(ViewRankDetailsDescription))]
        protected SlotContent RankDescription;

        [SerializeField]
        [SlotConstrain(constrainType: typeof(EntryList))]
        protected EntryListSlotContent Rules;

        [SerializeField]
        [SlotConstrain(constrainType: typeof(ImageWidget))]
        protected ImageSlotContent ScreenBackground;

        #endregion

        protected override IPromise InitializeData()
        {
            Rules.Parameters.EntriesParameters = GetRulesParameters();
            Name.Parameters.Text = Systems.Get<AllianceSystem>().AllianceRightsRankHandler.GetRankName(Model.RankId);

            // Steps run in sequence with the base first. The description gets its own parameters
            // object built from Model.RankId rather than the screen's Model.
            return Promise.Sequence(() => base.InitializeData(),
                () => SpawnContentInLayout(TitleBar, TitleBar.Parameters),
                () => SpawnContentInLayout(Name, Name.Parameters),
                () => SpawnContentInLayout(ScreenBackground, ScreenBackground.Parameters),
                () => SpawnContentInLayout(RankDescription, new AllianceViewRankParameters(Model.RankId)),
                () => SpawnContentInLayout(Rules, Rules.Parameters));
        }

        private List<object> GetRulesParameters()
        {
            List<object> rules = new List<object>();
            // Builds one row per id, in the order GetRightsIds returns them. An empty id list
            // gives an empty rules list.
            List<int> rightsIds = Systems.Get<AllianceSystem>().AllianceRightsRankHandler.GetRightsIds();

            for (int i = 0; i < rightsIds.Count; i++)
            {
                rules.Add(new AllianceViewRightParameters(rightsIds[i], Model.RankId));
            }

            return rules;
        }
    }
}
