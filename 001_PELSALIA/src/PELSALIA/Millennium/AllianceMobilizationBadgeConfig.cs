/*
 * List-entry badge for the alliance mobilization category, whose value is AllianceSystem's
 * mobilization badge value.
 */
using UnityEngine;
using ElroRia.Millenium.Alliance;
using ElroRia.Millenium.Alliance.Widgets;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    [CreateAssetMenu(fileName = "AllianceMobilizationBadgeConfig", menuName = "ScriptableObjects/BadgeConfig/AllianceMobilizationBadgeConfig")]
    public class AllianceMobilizationBadgeConfig : ListEntryBadgeConfigBase
    {
        [SerializeField] private AllianceScreenCategoryType _categoryType = AllianceScreenCategoryType.AllianceMobilization;

        /// <summary>
        /// Returns the serialized category cast to int instead of EntryId, so the entry callback
        /// receives the category's numeric value as its id.
        /// </summary>
        public override int GetId()
        {
            return (int) _categoryType;
        }

        protected override int GetBadgeValue()
        {
            return Systems.Get<AllianceSystem>().GetAllianceMobilizationBadgeValue();
        }
    }
}
