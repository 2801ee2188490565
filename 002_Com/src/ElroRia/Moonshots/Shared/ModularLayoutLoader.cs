using System.Collections.Generic;
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// Spawns layout prefabs under their widget and keeps the layouts given back, under the pool
    /// transform, for the next widget that spawns the same layout.
    /// </summary>
    public static class ModularLayoutLoader
    {
        private static readonly Dictionary<string, Stack<ModularLayout>> Pool = new Dictionary<string, Stack<ModularLayout>>();

        /// <summary>
        /// Parent of the layouts not in use, set by the widgets loader system.
        /// </summary>
        public static Transform PoolTransform { get; set; }

        public static ModularLayout Spawn(ModularLayout layoutPrefab, Transform parent)
        {
            Stack<ModularLayout> pooled;
            if (Pool.TryGetValue(layoutPrefab.name, out pooled))
            {
                while (pooled.Count > 0)
                {
                    var layout = pooled.Pop();
                    // A layout destroyed with its pool parent is skipped.
                    if (layout != null)
                    {
                        layout.transform.SetParentAndResetScale(parent);
                        layout.gameObject.SetActive(true);
                        return layout;
                    }
                }
            }

            ModularLayout instance = Object.Instantiate(layoutPrefab, parent);
            instance.name = layoutPrefab.name;
            return instance;
        }

        public static void Return(ModularLayout layout)
        {
            layout.gameObject.SetActive(false);
            layout.transform.SetParentAndResetScale(PoolTransform);
            Stack<ModularLayout> pooled;
            if (!Pool.TryGetValue(layout.name, out pooled))
            {
                pooled = new Stack<ModularLayout>();
                Pool.Add(layout.name, pooled);
            }
            pooled.Push(layout);
        }
    }
}
