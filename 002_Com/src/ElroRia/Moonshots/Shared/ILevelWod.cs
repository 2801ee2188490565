using System.Collections.Generic;

namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// Level entry with rewards, requirements and abilities.
    /// </summary>
    public interface ILevelWod
    {
		List<IQuantityItemWod> Rewards { get; } //reward won when completing this task and it went up to this level
		List<IActualRequirementWod> Requirements { get; } //requirements to go up to this level
		List<IQuantityItemWod> Abilities { get; }

        int Level { get; }
        int NextLevelWodId { get; }
        /// <summary>
        /// Whether a next level exists.
        /// </summary>
        bool HasUpgrade { get; }
    }
}
