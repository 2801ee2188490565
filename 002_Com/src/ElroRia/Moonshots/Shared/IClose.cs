/*
 * Single Close method for anything that can be closed.
 */
namespace ElroRia.Moonshots.Shared
{
    public interface IClose
    {
        void Close();
    }
}
