/*
 * Resolves requirement checks by registering one helper per requirement type key, and adds two
 * queries for requirement buttons: whether a button is shown for a quantity item, and which button
 * type a requirement gets. InitHelpers fills the inherited helper table from the serialized
 * metadata. GetButtonType then looks up a helper by the type string derived from the requirement's
 * TypeId.
 */
using PELSALIA.Millennium;
using ElroRia.Millennium;
using ElroRia.Millenium.Balancing;
using ElroRia.Millenium.RequirementSystem.RequirementHelpers;
using ElroRia.Moonshots.Shared.Async;
using ElroRia.Millenium.UI.Widgets.Shared.CostsAndBenefits;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.RequirementSystem
{
    public sealed class MillenniumRequirementsSystem : RequirementsSystem<GameConfigScriptable>
    {
        /// <summary>
        /// Item whose Id never gets a requirement button; GetButtonVisible returns false for it
        /// before fulfilment is checked.
        /// </summary>
        [SerializeField]
        [NotNull]
        private WodIdAsset _millenniumWod = null;

        [SerializeField]
        [NotNull]
        private AllWodsMetadata _allWodsMetadata = null;

        [SerializeField]
        [NotNull]
        private BuildingsMetadata _buildingsMetadata = null;

        /// <summary>
        /// The string keys added here are the ones GetButtonType looks up after mapping a TypeId.
        /// Building requirements are initialized with the building metadata, the other two with
        /// Config.
        /// </summary>
        protected override void InitHelpers()
        {
            _allwodsDictionary = _allWodsMetadata.AllWodsDictionary;
            _requirementHelpers.Add("haveBuilding", new HaveBuildingRequirementHelper().Initialize(_buildingsMetadata));
            _requirementHelpers.Add("haveResearch", new HaveResearchRequirementHelper().Initialize(Config));
            _requirementHelpers.Add("haveStatValue", new HaveStatValueHelper().Initialize(Config));
        }

        public bool GetButtonVisible(IQuantityItemWod quantityItemWod)
        {
            if (quantityItemWod.Id == _millenniumWod.Id)
            {
                return false;
            }

            var fulfilled = GetFulfilled(quantityItemWod);
            return !fulfilled;
        }

        /// <summary>
        /// Delegates to the helper registered for the requirement's type if that helper implements
        /// IHasRequirementButtonType. An unknown type, or a helper without that interface, logs a
        /// warning and falls back to Speedup.
        /// </summary>
        public RequirementButtonType GetButtonType(IActualRequirementWod requirementWod)
        {
            var requirementType = GetRequirementType(requirementWod.TypeId);
            if (_requirementHelpers.ContainsKey(requirementType))
            {
                var hasRequirementButtonType = _requirementHelpers[requirementType] as IHasRequirementButtonType;
                if (hasRequirementButtonType != null)
                {
                    return hasRequirementButtonType.GetButtonType(requirementWod.TargetId, requirementWod.Quantity);
                }
            }

            Debug.LogWarning("Attempting to get ButtonAction of unknown Type. Check RequirementsSystem.");
            return RequirementButtonType.Speedup;
        }
    }
}
