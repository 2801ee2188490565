/*
 * Carries the data source after a refresh; Set stores it and returns the same instance.
 */
namespace ElroRia.Moonshots.Shared
{
    public class RefreshDataProviderEvent : GameEvent
    {
        public IDataSource data { get; private set; }

        public RefreshDataProviderEvent Set(IDataSource data)
        {
            this.data = data;
            return this;
        }
    }
}
