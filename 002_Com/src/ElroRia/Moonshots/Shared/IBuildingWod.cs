/*
 * Purchasable, levelled building WOD with characteristic ID, construction time and production
 * type.
 */
namespace ElroRia.Moonshots.Shared
{
    public interface IBuildingWod : IPurchaseWod, ILevelWod
    {
        int CharacteristicId { get; }

        int ConstructionTime { get; }
        string ProductionType { get; }
    }
}
