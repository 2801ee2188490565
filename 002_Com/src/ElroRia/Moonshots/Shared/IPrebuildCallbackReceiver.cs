/*
 * Prebuild hook whose OnPrebuild returns a bool result.
 */
namespace ElroRia.Moonshots.Shared
{
    public interface IPrebuildCallbackReceiver
    {
        bool OnPrebuild();
    }
}
