/*
 * Loads scenes through Unity's SceneManager and resolves a caller's Promise once loading finishes.
 * The synchronous path stores the promise under the scene name and relies on the sceneLoaded
 * handler that Init registers to resolve it, so Init must run before LoadScene. The coroutine path
 * resolves after awaiting the AsyncOperation and does not touch the stored promises.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace ElroRia.Moonshots.Shared 
{
    public static class SceneManagerUtils
    {
        /// <summary>
        /// Pending promises keyed by scene name; an entry lives from LoadScene until the matching
        /// sceneLoaded callback.
        /// </summary>
        private static Dictionary<string, Promise> _levelsPromises = new Dictionary<string, Promise>();
    
        private static bool _isInitialized = false;
    
        public static void Init()
        {
            // The guard stops repeated Init calls from subscribing the handler more than once,
            // which would otherwise run OnSceneLoaded once per subscription.
            if (!_isInitialized)
            {
                _isInitialized = true;
    
                SceneManager.sceneLoaded += OnSceneLoaded;
            }
        }
    
        private static void OnSceneLoaded(Scene loadedScene, LoadSceneMode loadedMode)
        {
            Promise promise;
            if (_levelsPromises.TryGetValue(loadedScene.name, out promise))
            {
                // The entry is removed before resolving so the same scene name can be loaded again
                // later.
                _levelsPromises.Remove(loadedScene.name);
                
                promise.Resolve();
            }
        }

        public static void LoadScene(string levelName, bool isAdditive, Promise resultPromise)
        {
            var watch = DebugDataEntryUtils.StartStopWatch();
            // Dictionary.Add throws ArgumentException if a load for the same scene name is still
            // pending.
            _levelsPromises.Add(levelName, resultPromise);

            var loadingMode = isAdditive ? LoadSceneMode.Additive : LoadSceneMode.Single;
            // The promise is registered before this call so that the sceneLoaded handler can find
            // it.
            SceneManager.LoadScene(levelName, loadingMode);

            resultPromise.Then(() =>
            {
            });
        }

        /// <summary>
        /// Runs as a coroutine, so nothing happens until it is started and iterated.
        /// </summary>
        public static IEnumerator LoadSceneAsync(string levelName, bool isAdditive, Promise resultPromise)
        {
            var watch = DebugDataEntryUtils.StartStopWatch();
            var loadingMode = isAdditive ? LoadSceneMode.Additive : LoadSceneMode.Single;

            AsyncOperation request = SceneManager.LoadSceneAsync(levelName, loadingMode);

            // Yielding the AsyncOperation suspends the coroutine until Unity finishes loading, so
            // Resolve follows completion.
            yield return request;

            resultPromise.Resolve();
        }
    }
}
