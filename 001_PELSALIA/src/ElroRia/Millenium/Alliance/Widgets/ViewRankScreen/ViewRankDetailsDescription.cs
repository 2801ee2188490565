/*
 * Builds a rank's promotion and demotion texts and shows them in two labels. It asks the rights
 * handler for the rank's value, the max and min rank values, and which rank values hold the
 * promote and demote rights. From these it picks a localized template for each text. The top rank
 * spawns nothing.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Alliance.Widgets.ViewRankScreen
{
    public class ViewRankDetailsDescription : Widget<AllianceViewRankParameters>
    {
        #region LayoutSlots

        [SerializeField]
        [SlotConstrain(constrainType: typeof(LabelWidget))]
        protected LabelSlotContent Promote;

        [SerializeField]
        [SlotConstrain(constrainType: typeof(LabelWidget))]
        protected LabelSlotContent Demote;

        #endregion

        [SerializeField] private LocalizationKey _multipleRankPromotion;
        [SerializeField] private LocalizationKey _multipleRankDemotion;
        [SerializeField] private LocalizationKey _promoteRank;
        [SerializeField] private LocalizationKey _demoteRank;

        protected override IPromise InitializeData()
        {
            AllianceRightsRankHandler allianceRightsRankHandler = Systems.Get<AllianceSystem>().AllianceRightsRankHandler;
            LocalizationSystem localizationSystem = Systems.Get<LocalizationSystem>();
            AllianceHelper allianceHelper = Systems.Get<AllianceSystem>().AllianceHelper;
            int rankValue = allianceRightsRankHandler.GetRankValueById(Model.RankId);
            string promoteText;
            string demoteText;
            // A rank at the max value returns a resolved promise right away, so neither label is
            // spawned.
            bool rankMax = rankValue == allianceRightsRankHandler.GetRankMaxValue();

            if (rankMax)
            {
                return Promise.Resolved();
            }
            bool canPromoteMembers = allianceRightsRankHandler.CanPromoteMembers(Model.RankId);
            bool canDemoteMembers = allianceRightsRankHandler.CanDemoteMembers(Model.RankId);
            var canDemoteMembersRanks = allianceRightsRankHandler.GetAllRankValuesForRight(allianceHelper.AllianceRightIds.DemoteMembers.Id);
            var canPromoteMembersRanks = allianceRightsRankHandler.GetAllRankValuesForRight(allianceHelper.AllianceRightIds.PromoteMembers.Id);

            // With the promote right, the text names the max rank value, except for the rank just
            // below max, which gets empty text. For example, with max 5, rank 4 gives empty and
            // rank 3 gives the template with 5.
            if (canPromoteMembers)
            {
                promoteText = rankValue == allianceRightsRankHandler.GetRankMaxValue() - 1 ?
                    string.Empty
                    :
                    localizationSystem.Text(_promoteRank, localizationSystem.Number(allianceRightsRankHandler.GetRankMaxValue()));
            }
            else
            {
                // Without the right, a rank one below the first promote value names the second
                // promote value, or max when there is only one. For example, promote values [3, 4]
                // and rank 2 give the template with 4. An empty list compares against 0.
                if (rankValue == (canPromoteMembersRanks.Count > 0 ? canPromoteMembersRanks[0] - 1 : 0))
                {
                    promoteText = localizationSystem.Text(_promoteRank, localizationSystem.Number(canPromoteMembersRanks.Count > 1 ?
                        canPromoteMembersRanks[1]
                        :
                        allianceRightsRankHandler.GetRankMaxValue()));
                }
                else
                {
                    // Any other rank gets the multiple-rank template with the first promote value,
                    // so rank 1 with [3, 4] names 3. With no such values the argument is an empty
                    // string.
                    promoteText = localizationSystem.Text(_multipleRankPromotion, canPromoteMembersRanks.Count > 0 ?
                        localizationSystem.Number(canPromoteMembersRanks[0])
                        :
                        string.Empty);
                }
            }

            // With the demote right, the text names the max rank value. Without it, the lowest
            // rank gets empty text and others get the multiple-rank template with the first demote
            // value.
            if (canDemoteMembers)
            {
                demoteText = localizationSystem.Text(_demoteRank, localizationSystem.Number(allianceRightsRankHandler.GetRankMaxValue()));
            }
            else
            {
                demoteText = rankValue != allianceRightsRankHandler.GetRankMinValue() ?
                    localizationSystem.Text(_multipleRankDemotion,
                        canDemoteMembersRanks.Count > 0 ?
                            localizationSystem.Number(canDemoteMembersRanks[0])
                            :
                            string.Empty)
                    :
                    string.Empty;
            }

            Promote.Parameters.LocalizedText = promoteText;
            Demote.Parameters.LocalizedText = demoteText;

            // The two spawns run in sequence, so the demote label starts only after the promote
            // label's promise resolves.
            return Promise.Sequence(() => SpawnContentInLayout(Promote, Promote.Parameters),
                () => SpawnContentInLayout(Demote, Demote.Parameters));
        }
    }
}
