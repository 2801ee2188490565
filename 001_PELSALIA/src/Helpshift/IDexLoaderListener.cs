/*
 * Listener with one method, onDexLoaded, for dex loading.
 */
namespace Helpshift
{
    public interface IDexLoaderListener
    {
        void onDexLoaded();
    }
}
