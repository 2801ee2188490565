/*
 * Tab contract with localized text, its Widget and a root tab prefab. UpdateData and Activate
 * return promises, while Deactivate, Dispose and SetVisibilityState return nothing.
 */
namespace ElroRia.Moonshots.Shared
{
    public interface ITabWidget : IHasText
    {
        Widget Widget { get; }

        ITabWidget RootITabPrefab { get; }

        IPromise UpdateData(object newData);

        string Title { get; }

        IPromise Activate();

        void Deactivate();

        void Dispose();

        void SetVisibilityState(bool state);
    }
}
