/*
 * Exposes the ModularLayout prefab used by a layout controller.
 */
namespace ElroRia.Moonshots.Shared
{
    public interface IModularLayoutController
    {
        ModularLayout ModularLayoutPrefab { get; }
    }
}
