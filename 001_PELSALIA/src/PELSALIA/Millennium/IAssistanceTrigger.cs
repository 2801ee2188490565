using UnityEngine;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// Object that spawns the assistance.
    /// </summary>
    public interface IAssistanceTrigger
    {
        /// <summary>
        /// Instantiate anything needed as a trigger for a assistance, or just return instance of this as a MonoBehavior.
        /// </summary>
        /// <param name="parent">transform to use as parent to create prefab if needed.</param>
        IAssistanceTrigger InstantiatePrefabIfNecessary(Transform parent);

        /// <summary>
        /// Trigger container for assistance.
        /// </summary>
        IAssistanceContainer GetContainer();

        /// <summary>
        /// Destroy this trigger.
        /// </summary>
        void Destroy();
    }
}
