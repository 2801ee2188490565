/*
 * System with two awake hooks, AwakeSystem and PostAwakeSystem.
 */
namespace ElroRia.Moonshots.Shared
{
    public interface ISystem
    {
        void AwakeSystem();

        void PostAwakeSystem();
    }
}
