/*
 * Returns the IItemWodHandler that handles a given item WOD ID.
 */
namespace ElroRia.Moonshots.Shared
{
    public interface IWodIdInfoProvider
    {
        IItemWodHandler GetHandler(int itemWodId);
    }
}
