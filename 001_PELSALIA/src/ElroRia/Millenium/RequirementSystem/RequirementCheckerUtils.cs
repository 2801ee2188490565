/*
 * Static checks that ask the registered MillenniumRequirementsSystem whether every entry of a
 * requirement list or a cost list is fulfilled.
 */
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.RequirementSystem
{
    public static class RequirementCheckerUtils
    {
        /// <summary>
        /// Stops at the first unmet entry; an empty list counts as met and returns true.
        /// </summary>
        public static bool AreRequirementsMet(IList<IActualRequirementWod> actualRequirementWods)
        {
            MillenniumRequirementsSystem requirementsSystem = Systems.Get<MillenniumRequirementsSystem>();
            for (int i = 0; i < actualRequirementWods.Count; i++)
            {
                var requirementWod = actualRequirementWods[i];
                if (!requirementsSystem.GetFulfilled(requirementWod))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Same short-circuit loop as AreRequirementsMet, but it calls the GetFulfilled overload
        /// that takes quantity items.
        /// </summary>
        public static bool AreCostsMet(IList<IQuantityItemWod> elementCostsWods)
        {
            var requirementsSystem = Systems.Get<MillenniumRequirementsSystem>();
            for (int i = 0; i < elementCostsWods.Count; i++)
            {
                var requirementWod = elementCostsWods[i];
                if (!requirementsSystem.GetFulfilled(requirementWod))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
