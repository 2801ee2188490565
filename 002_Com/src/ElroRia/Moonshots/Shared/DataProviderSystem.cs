/*
 * Wraps a serialized data source asset. AwakeSystem adopts the asset when one is assigned, and
 * PostAwakeSystem adds a "Data/Refresh" debug tools button. Refresh reloads the source, then sends
 * a reused RefreshDataProviderEvent carrying it, followed by a null CloseDebugTools event.
 */
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    public class DataProviderSystem : MoonshotsMonoBehaviour, ISystem
    {
        [SerializeField]
        private DataSourceScriptable dataSourceAsset = null;

        private IDataSource dataSource = null;

        /// <summary>
        /// One instance is reused, so each refresh overwrites the data it carries.
        /// </summary>
        private RefreshDataProviderEvent dataEvent = new RefreshDataProviderEvent();

        public virtual void AwakeSystem()
        {
            if(dataSourceAsset)
            {
                dataSource = dataSourceAsset;
            }
        }

        public virtual void PostAwakeSystem()
        {
            EventsManager.SendEvent(new AddDebugToolsButton("Data/Refresh", () => Refresh()));
        }

        /// <summary>
        /// Needs an asset to have been assigned before AwakeSystem, since dataSource otherwise
        /// stays null.
        /// </summary>
        public virtual IPromise Refresh()
        {
            return dataSource.Refresh().Then(OnDataSourceRefreshComplete); 
        }

        private void OnDataSourceRefreshComplete()
        {
            EventsManager.SendEvent(dataEvent.Set(dataSource));
            EventsManager.SendEvent((CloseDebugTools)null); // Close the debug tools window
        }
    }
}
