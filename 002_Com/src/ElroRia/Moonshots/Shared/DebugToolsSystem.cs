/*
 * Spawns the configured debug prefabs as children of this object when SpawnDebugTools is called.
 */
using System.Collections.Generic;
using System.Diagnostics;
using ElroRia.Moonshots;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace ElroRia.Moonshots.Shared
{
    public class DebugToolsSystem : MoonshotsMonoBehaviour, ISystem
    {
        [SerializeField] private List<GameObject> _debugObjectsPrefabs = new List<GameObject>();

        public virtual void AwakeSystem()
        {
        }

        /// <summary>
        /// Conditional makes the compiler omit calls to this method unless one of these symbols is
        /// defined where the call is compiled, so builds without them spawn nothing.
        /// </summary>
        [Conditional("UNITY_EDITOR"), Conditional("DEVELOPMENT_BUILD"), Conditional("DEBUG"), Conditional("FORCE_DEBUG_TOOLS")]
        public virtual void SpawnDebugTools()
        {
            for (int index = 0; index < _debugObjectsPrefabs.Count; index++)
            {
                GameObject gameObject = Instantiate(_debugObjectsPrefabs[index]);
                // Passing false keeps each prefab's local transform values under this parent.
                gameObject.transform.SetParent(transform, false);
            }
        }

        public virtual void PostAwakeSystem()
        {
        }
    }
}
