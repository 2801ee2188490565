/*
 * A system, extending ISystem, that reports whether badges are enabled.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public interface IBadgeSystem : ISystem
    {
        bool AreBadgesEnabled { get; }
    }
}
