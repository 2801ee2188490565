namespace ElroRia.Moonshots.Shared.Async
{
    /// <summary>
    /// Registers the requirement helpers once the balancing config has been downloaded, which may
    /// be after AwakeSystem returns.
    /// </summary>
    public abstract class RequirementsSystem<T> : RequirementsSystem where T : BalancingData, IRequirementBalanceData
    {
        public T Config { get; private set; }

        public override void AwakeSystem()
        {
            base.AwakeSystem();
            Systems.Get<BalancingSystem<T>>().AddOnConfigDownloadedCallback(SetGameConfig);
        }

        protected void SetGameConfig(T config)
        {
            Config = config;
            InitHelpers();
        }

        /// <summary>
        /// Fills _requirementHelpers (and _allwodsDictionary); Config is set when this runs.
        /// </summary>
        protected abstract void InitHelpers();

        public override string GetRequirementType(int requirementTypeId)
        {
            return Config.GetRequirementTypeById(requirementTypeId);
        }
    }
}
