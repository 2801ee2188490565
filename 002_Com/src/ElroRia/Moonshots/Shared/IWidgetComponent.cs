/*
 * Widget component hooks called on initialization and on disposal.
 */
namespace ElroRia.Moonshots.Shared
{
    public interface IWidgetComponent
    {
        void OnInitialized();
        void OnDispose();
    }
}
