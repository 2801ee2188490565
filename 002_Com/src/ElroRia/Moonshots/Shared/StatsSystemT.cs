/*
 * Binds a stats system to balancing data of type T. Once BalancingSystem<T> delivers a downloaded
 * config, it is stored and stats, then resources, are initialised.
 */
namespace ElroRia.Moonshots.Shared {
    public abstract class StatsSystem<T> : StatsSystem where T : BalancingData
    {
        public T Config { get; private set; }

        public override void AwakeSystem() {
            base.AwakeSystem();
            Systems.Get<BalancingSystem<T>>().AddOnConfigDownloadedCallback(SetGameConfig);
        }

        protected void SetGameConfig(T config) {
            Config = config;
            InitStats();
            InitResources();
        }
    }
}
