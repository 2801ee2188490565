using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// Instantiates layout prefabs under their widget.
    /// </summary>
    public static class ModularLayoutLoader
    {
        /// <summary>
        /// Parent of layouts not in use, set by the widgets loader system.
        /// </summary>
        public static Transform PoolTransform { get; set; }

        public static ModularLayout Spawn(ModularLayout layoutPrefab, Transform parent)
        {
            ModularLayout layout = Object.Instantiate(layoutPrefab, parent);
            layout.name = layoutPrefab.name;
            return layout;
        }
    }
}
