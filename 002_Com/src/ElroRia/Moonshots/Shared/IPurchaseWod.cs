using System.Collections.Generic;

namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// Item that has purchase costs.
    /// </summary>
    public interface IPurchaseWod : IItemWod
    {
        // List of requirements to buy it
        List<IQuantityItemWod> Costs { get; }
    }
}
