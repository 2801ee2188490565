/*
 * A system that reports whether any screen is currently open.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.UI
{
	public interface IScreenTrackingSystem : ISystem
    {
        bool IsAnyScreenOpen();
    }
}
