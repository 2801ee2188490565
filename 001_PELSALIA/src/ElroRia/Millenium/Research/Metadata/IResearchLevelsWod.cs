using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Research.Metadata
{
    /// <summary>
    /// One level of a research as a balancing item.
    /// </summary>
    public interface IResearchLevelsWod : IItemWod
    {
    }
}
