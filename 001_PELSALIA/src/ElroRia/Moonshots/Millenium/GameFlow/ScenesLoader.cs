/*
 * Runs game startup from a scene component. On Awake it adds the systems built from prefabs, but
 * only on the first Awake of any instance, because the guard flag is static. It then chains the
 * configured scene loads through AssetBundlesSystem with Promise.Sequence, bracketing each load
 * with GameFlowStepEvent ids so progress can be tracked. With first-time experience enabled it
 * also auto-registers a nameless player and loads the tutorial before sending StartupLoadingEvent
 * and ScenesLoadedEvent. A LoginSuccessEvent loads a second scene list, and a
 * LoadTutorialSceneEvent loads the tutorial or, with first-time experience off, reports the
 * experience complete.
 */
using PELSALIA.Millennium;
using ElroRia.Millennium;
using ElroRia.Millenium.Network;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Events;
using ElroRia.Moonshots.Shared;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using DebugDataEntryUtils = ElroRia.Moonshots.Shared.DebugDataEntryUtils;

namespace ElroRia.Moonshots.Millenium.GameFlow
{
    public class ScenesLoader : MonoBehaviour
    {
        /// <summary>
        /// Static, so it outlives this component: a ScenesLoader created later skips AddSystems and
        /// relies on the systems already registered.
        /// </summary>
        private static bool _systemsAlreadyAdded = false;

        [SerializeField]
        protected int TotalSteps = 24;

        [SerializeField]
        protected List<GameObject> SystemsListPrefabs = new List<GameObject>();

        [SerializeField]
        protected List<AssetReference> ScenesToLoad = new List<AssetReference>();

        /// <summary>
        /// Loaded only after LoginSuccessEvent; entry i here pairs with slot i in
        /// ScenesAfterLoginCurrentlyLoading.
        /// </summary>
        [SerializeField]
        private List<AssetReference> _scenesToLoadAfterLogin = new List<AssetReference>();

        [SerializeField]
        protected string LoadingStepSystemsAddStart = "LOADING_STEP_ADD_SYSTEMS_START";

        [SerializeField]
        protected string LoadingStepSystemsAddEnd = "LOADING_STEP_ADD_SYSTEMS_END";

        [SerializeField]
        protected string LoadingStepAutoregistrationStart = "LOADING_STEP_AUTOREGISTRATION_START";

        [SerializeField]
        protected string LoadingStepAutoregistrationEnd = "LOADING_STEP_AUTOREGISTRATION_END";

        /// <summary>
        /// Both formats take the upper-cased scene name, so a scene named "WorldMap" gives
        /// "LOADING_STEP_SCENE_WORLDMAP_START" and "LOADING_STEP_SCENE_WORLDMAP_END".
        /// </summary>
        [SerializeField]
        protected string StartLoadingSceneStepFormat = "LOADING_STEP_SCENE_{0}_START";

        [SerializeField]
        protected string EndLoadingSceneStepFormat = "LOADING_STEP_SCENE_{0}_END";

        [SerializeField]
        protected AssetReference TutorialScene;

        /// <summary>
        /// Static and shared by all instances: holds the latest load promise for each after-login
        /// scene index, so a load still pending is not started again. The capacity of 2 is only
        /// initial and the list grows through Add.
        /// </summary>
        private static readonly List<IPromise> ScenesAfterLoginCurrentlyLoading = new List<IPromise>(2);

        /// <summary>
        /// Per instance: once LoadAdditionalScenes has run, later login events start no further
        /// loads from this component.
        /// </summary>
        private bool _loadedAddtionalScenesAfterLoginOnce = false;

        private AssetBundlesSystem _bundlesSystem;

        private void Awake()
        {
            if (!_systemsAlreadyAdded)
            {
                AddSystems();
                _systemsAlreadyAdded = true;
            }

            // Looked up after AddSystems, so systems instantiated from the prefabs are already
            // registered when this lookup and LoadScenes run.
            _bundlesSystem = Systems.Get<AssetBundlesSystem>();
            this.Listeners()
                .Add<LoadTutorialSceneEvent>(OnLoadTutorialSceneEvent)
                .Add<LoginSuccessEvent>(OnLoginSuccessEvent);

            LoadScenes();
        }

        private void OnDestroy()
        {
            this.Listeners().RemoveAll();
        }

        private void AddSystems()
        {
            EventsManager.SendEvent(new GameFlowStepEvent(LoadingStepSystemsAddStart));

            for (int i = 0; i < SystemsListPrefabs.Count; ++i)
            {
                Stopwatch sw = DebugDataEntryUtils.StartStopWatch();
                GameObject systemGo = Instantiate(SystemsListPrefabs[i]);
                ISystem systemComponent = systemGo.GetComponent<ISystem>();
                // Prefabs without an ISystem component are still instantiated but are not
                // registered.
                if (systemComponent != null)
                    Systems.Instance.AddSystem(systemComponent);
            }

            EventsManager.SendEvent(new GameFlowStepEvent(LoadingStepSystemsAddEnd));
        }

        private void LoadScenes()
        {
            Stopwatch sw = DebugDataEntryUtils.StartStopWatch();

            // Holds functions rather than promises, so a load begins only when Promise.Sequence
            // calls its function, not while the list is being built.
            List<Func<IPromise>> scenesLoadFunctions = new List<Func<IPromise>>();

            // High favours background loading over frame rate during startup; OnScenesLoaded sets
            // it back to Normal.
            Application.backgroundLoadingPriority = ThreadPriority.High;

            for (int i = 0; i < ScenesToLoad.Count; ++i)
            {
                // Copied into locals on each pass so every lambda captures its own scene. Captured
                // i would already equal ScenesToLoad.Count by the time the lambdas run.
                string bundleName = ScenesToLoad[i].AssetBundleName;
                string sceneName = ScenesToLoad[i].AssetName;
                scenesLoadFunctions.Add(() =>
                {
                    EventsManager.SendEvent(new GameFlowStepEvent(string.Format(StartLoadingSceneStepFormat, sceneName.ToUpper())));
                    return _bundlesSystem.LoadSceneAsync(bundleName, sceneName, true)
                    .Then(() =>
                    {
                        EventsManager.SendEvent(new GameFlowStepEvent(string.Format(EndLoadingSceneStepFormat, sceneName.ToUpper())));
                    });
                });
            }

            // Appended after the configured scenes, so registration and then the tutorial run
            // last.
            if (Systems.Get<MillenniumNetworkSystem>().FirstTimeExperienceEnabled)
            {
                scenesLoadFunctions.Add(RegisterUser);
                scenesLoadFunctions.Add(LoadTutorialScene);
            }

            // The StartupLoadingEvent carries realtimeSinceStartup, read only when the final
            // function's promise resolves.
            Promise.Sequence(scenesLoadFunctions)
                .Then(() => EventsManager.SendEvent(new StartupLoadingEvent().Set(Time.realtimeSinceStartup)))
                .Then(OnScenesLoaded);
        }

        private void OnScenesLoaded()
        {
            Application.backgroundLoadingPriority = ThreadPriority.Normal;
            // The null cast supplies only the event type, with no instance created.
            EventsManager.SendEvent((ScenesLoadedEvent)null);
        }

        private IPromise RegisterUser()
        {
            // Only a player with no name is registered. Otherwise a resolved promise lets the
            // sequence continue without registering.
            if (string.IsNullOrEmpty(Systems.Get<AccountSystem>().PlayerName))
            {
                EventsManager.SendEvent(new GameFlowStepEvent(LoadingStepAutoregistrationStart));
                return Systems.Get<AccountSystem>().RegisterUser(null, null)
                    .Then(() => EventsManager.SendEvent(new GameFlowStepEvent(LoadingStepAutoregistrationEnd)));
            }

            return Promise.Resolved();
        }

        private IPromise LoadTutorialScene()
        {
            // Rechecked because OnLoadTutorialSceneEvent calls this outside the startup sequence.
            if (Systems.Get<MillenniumNetworkSystem>().FirstTimeExperienceEnabled)
            {
                // The end event is built before the load starts and is sent when the load
                // resolves.
                GameFlowStepEvent endLoadingSceneStepFormat = new GameFlowStepEvent(string.Format(EndLoadingSceneStepFormat, TutorialScene.AssetName.ToUpper()));
                EventsManager.SendEvent(new GameFlowStepEvent(string.Format(StartLoadingSceneStepFormat, TutorialScene.AssetName.ToUpper())));
                return _bundlesSystem.LoadSceneAsync(TutorialScene, true)
                    .Then(() =>
                    {
                        EventsManager.SendEvent(endLoadingSceneStepFormat);
                    });
            }

            return Promise.Resolved();
        }

        private void OnLoadTutorialSceneEvent(LoadTutorialSceneEvent eventData)
        {
            if (Systems.Get<MillenniumNetworkSystem>().FirstTimeExperienceEnabled)
            {
                // The returned promise is not kept, so nothing here waits for the tutorial load.
                LoadTutorialScene();
            }
            else
            {
                // With first-time experience off there is no tutorial, so completion is reported
                // at once.
                EventsManager.SendEvent((CompleteFirstTimeExperienceEvent)null);
            }
        }

        private void OnLoginSuccessEvent(LoginSuccessEvent eventData)
        {
            LoadAdditionalScenes();
        }

        private void LoadAdditionalScenes()
        {
            for (int i = 0; i < _scenesToLoadAfterLogin.Count; i++)
            {
                // do not even attempt to reload if a scene is already being reloaded
                if ((ScenesAfterLoginCurrentlyLoading.Count > i) && ScenesAfterLoginCurrentlyLoading[i].State == Statuses.Pending)
                {
                    continue;
                }

                // only trigger loaded at most once for each asset!
                if (!_loadedAddtionalScenesAfterLoginOnce)
                {
                    // Example with two scenes: on the first login the shared list is empty, so
                    // both promises are appended. On a later login the flag is already true, so
                    // nothing loads. A fresh instance skips pending slots and overwrites finished
                    // ones.
                    IPromise promise = LoadAdditionalSceneStep(i);
                    if (ScenesAfterLoginCurrentlyLoading.Count > i)
                    {
                        ScenesAfterLoginCurrentlyLoading[i] = promise;
                    }
                    else
                    {
                        ScenesAfterLoginCurrentlyLoading.Add(promise);
                    }
                }
            }

            // record that such attempt happened!
            _loadedAddtionalScenesAfterLoginOnce = true;
        }

        private IPromise LoadAdditionalSceneStep(int sceneIndex)
        {
            AssetBundlesSystem assetBundlesSystem = Systems.Get<AssetBundlesSystem>();

            string bundleName = _scenesToLoadAfterLogin[sceneIndex].AssetBundleName;
            string sceneName = _scenesToLoadAfterLogin[sceneIndex].AssetName;

            // With first-time experience on, the load is wrapped in start and end step events;
            // otherwise it loads without any step events.
            if (Systems.Get<MillenniumNetworkSystem>().FirstTimeExperienceEnabled)
            {
                EventsManager.SendEvent(new GameFlowStepEvent(string.Format(StartLoadingSceneStepFormat, sceneName.ToUpper())));
                return assetBundlesSystem.LoadSceneAsync(bundleName, sceneName, true)
                .Then(() =>
                {
                    EventsManager.SendEvent(new GameFlowStepEvent(string.Format(EndLoadingSceneStepFormat, sceneName.ToUpper())));
                });
            }

            return assetBundlesSystem.LoadSceneAsync(bundleName, sceneName, true);
        }
    }
}
