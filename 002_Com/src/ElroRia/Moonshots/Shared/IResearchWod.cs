/*
 * Purchasable, levelled research WOD naming its target characteristic and research time.
 */
namespace ElroRia.Moonshots.Shared
{
    public interface IResearchWod : IPurchaseWod, ILevelWod
    {
        int TargetCharacteristicWodId { get; }
        int ResearchTime { get; }
    }
}
