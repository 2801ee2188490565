/*
 * Widget that shows the loyalty and funds amounts from its parameters as localized numbers.
 */
using Assets.ElroRia.Millenium.Scripts.Alliance.Metadata;

using PELSALIA.Millennium;

using ElroRia.Millenium.Scripts.Alliance.Metadata;

using ElroRia.Moonshots.Shared;

using UnityEngine;

namespace PELSALIA.Millennium
{
    public class AllianceDailyHelpReward : Widget<AllianceDailyHelpRewardParameters>
    {
        [SerializeField]
        private LabelSlotContentBehaviour LoyaltyAmount;

        [SerializeField]
        private LabelSlotContentBehaviour FundsAmount;

        protected override IPromise InitializeData()
        {
            LocalizationSystem localizationSystem = Systems.Get<LocalizationSystem>();
            // Both labels are filled from the model with 0 as the second argument to Number. The
            // promise resolves at once because nothing is spawned here.
            LoyaltyAmount.LabelParameters.LocalizedText = localizationSystem.Number(Model.LoyaltyAmount, 0);
            FundsAmount.LabelParameters.LocalizedText = localizationSystem.Number(Model.FundsAmount, 0);
            return Promise.Resolved();
        }
    }
}
