/*
 * Builds the city's building slots and keeps each slot's building model and construction animation
 * in step with building data. On Start it spawns one slot view per placeholder that has slot data,
 * gives the views slot definitions by index, and subscribes to game events. Building updates and
 * building-task updates go to Verify, which restarts a coroutine that walks the building map; each
 * entry either clears its slot or is loaded through the with-task or without-task path, with
 * prefabs fetched by promises. Focus and scroll events look slots up by id and answer with scroll,
 * focus or failure events.
 */
using System.Collections;
using System.Collections.Generic;
using ElroRia.Millenium.Buildings;
using ElroRia.Millenium.Inputs.World.Events;
using ElroRia.Millenium.Utils;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Buildings.City.Animations;
using ElroRia.Moonshots.Millenium.Buildings.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Moonshots.Millenium.Buildings.City
{
    public sealed class CitySceneView : MoonshotsMonoBehaviour
    {
        #region Fields

        /// <summary>
        /// Default construction animation, used when a slot's own ConstructionAnimationPrefab has
        /// an empty Guid.
        /// </summary>
        [SerializeField] private AssetReference _constructionAnimation;
        /// <summary>
        /// Each direct child is a slot placeholder; only children with a BuildingSlotData component
        /// produce a slot view.
        /// </summary>
        [SerializeField] private Transform _buildingViewSlots;
        [SerializeField] private Transform _terrainPrefab;
        /// <summary>
        /// MainBaseSlots is matched to _buildingSlots by index, so the order of the placeholder
        /// children decides which slot definition each view gets.
        /// </summary>
        [SerializeField] [NotNull] private PELSALIA.Millennium.BuildingsMetadata _buildingsMetadata;

        /// <summary>
        /// Filled once by SpawnSlotModels in child order; every lookup by slot id scans this list.
        /// </summary>
        private List<BuildingSlotView> _buildingSlots = new List<BuildingSlotView>();
        private MillenniumBuildingSystem _buildingsSystem;
        /// <summary>
        /// Holds the running verify pass so a newer update can stop it first; at most one pass runs
        /// at a time.
        /// </summary>
        private Coroutine _updateCoroutine;
        /// <summary>
        /// While true, buildings load without the instant-build animation and the pass yields every
        /// _buildingsPerFrame buildings. It is cleared only when a pass finishes its loop, and set
        /// again on login.
        /// </summary>
        private bool _isFirstInitialization = true;
        /// <summary>
        /// Clamped to at least 1 in Start because VerifyCoroutine uses it as a modulus.
        /// </summary>
        [SerializeField] private int _buildingsPerFrame = 2;

        #endregion

        #region Epi

        private void Start()
        {
            _buildingsPerFrame = Mathf.Max(1, _buildingsPerFrame);
            // Fetched before the listeners are added because the task and building handlers reach
            // Verify, which depends on it.
            _buildingsSystem = Systems.Get<MillenniumBuildingSystem>();
            this.Listeners()
                .Add<LoginSuccessEvent>(OnLoginSuccessEvent)
                .Add<ActiveTaskUpdatedEvent>(OnActiveTaskUpdatedEvent)
                .Add<BuildingsUpdatedEvent>(OnBuildingsUpdatedEvent)
                .Add<FocusCitySlotEvent>(OnFocusCitySlot)
                .Add<WorldScrollToBuildingSlotEvent>(OnWorldScrollToBuildingSlot);
            Init();
            ShaderHelper.ApplyShaders(gameObject);
        }

        private void OnDestroy()
        {
            this.Listeners().RemoveAll();
        }

        #endregion

        /// <summary>
        /// Only marks the next verify pass as a first initialization; nothing reloads until a
        /// building or task update arrives.
        /// </summary>
        private void OnLoginSuccessEvent(LoginSuccessEvent eventData)
        {
            _isFirstInitialization = true;
        }

        private void OnActiveTaskUpdatedEvent(ActiveTaskUpdatedEvent eventData)
        {
            // Only "BUILDING" tasks trigger a resync, and it uses the system's current slot map
            // rather than data from the event.
            if ("BUILDING".Equals(eventData.TaskType))
            {
                var buildingsSlots = _buildingsSystem.BuildingsSlots;
                Verify(buildingsSlots);
            }
        }

        private void OnBuildingsUpdatedEvent(BuildingsUpdatedEvent eventData)
        {
            Verify(eventData.Buildings);
        }

        /// <summary>
        /// Either searches for a free slot that fits a building characteristic or focuses a known
        /// slot id. On success it sends a scroll and then CitySlotFocusedEvent; on failure it sends
        /// CitySlotFocusFailedEvent with no data. The search mode scrolls to the slot's raw
        /// position, while the id mode adds HighlightingOffset.
        /// </summary>
        private void OnFocusCitySlot(FocusCitySlotEvent eventData)
        {
            if (eventData.ShouldFindAvailableSlotByType)
            {
                var buildingSlot = FindAvailableSlot(eventData);
                if (buildingSlot != null)
                {
                    EventsManager.SendEvent(new WorldScrollToPositionEvent().Set(buildingSlot.transform.position));
                    EventsManager.SendEvent(new PELSALIA.Millennium.CitySlotFocusedEvent().Set(buildingSlot.CurrentSlotWod.Id, buildingSlot.transform));
                    return;
                }

                EventsManager.SendEvent<PELSALIA.Millennium.CitySlotFocusFailedEvent>(null);
                return;
            }

            var found = false;
            for (var i = 0; i < _buildingSlots.Count; i++)
            {
                var buildingSlot = _buildingSlots[i];
                if (buildingSlot.CurrentSlotWod.Id == eventData.SlotId)
                {
                    var slotPosition = GetSlotPosition(buildingSlot);
                    EventsManager.SendEvent(new WorldScrollToPositionEvent().Set(slotPosition));
                    EventsManager.SendEvent(new PELSALIA.Millennium.CitySlotFocusedEvent().Set(buildingSlot.CurrentSlotWod.Id, buildingSlot.transform));
                    found = true;
                    break;
                }
            }

            if (!found)
            {
                EventsManager.SendEvent<PELSALIA.Millennium.CitySlotFocusFailedEvent>(null);
            }
        }

        /// <summary>
        /// Candidates are slots that have no building, match the SlotType and are not locked.
        /// Recommended ids are tried in their given order, and the first one found among the
        /// candidates wins; otherwise a random candidate is chosen. Example: recommended [7, 3]
        /// with candidates 3 and 9 selects slot 3. With no candidates the result is null.
        /// </summary>
        private BuildingSlotView FindAvailableSlot(FocusCitySlotEvent eventData)
        {
            var availableSlots = new List<BuildingSlotView>();
            var buildingCharacteristic = eventData.BuildingCharacteristicToFindSlotFor;
            var slotType = buildingCharacteristic.SlotType;
            for (var i = 0; i < _buildingSlots.Count; i++)
            {
                var buildingSlot = _buildingSlots[i];
                if (!buildingSlot.IsBuildingAdded 
                    && buildingSlot.CurrentSlotWod.SlotType == slotType
                    && !buildingSlot.IsLocked())
                {
                    availableSlots.Add(buildingSlot);
                }
            }

            BuildingSlotView selectedSlot = null;
            if (!availableSlots.Empty())
            {
                var recommendedBuildingSlots = buildingCharacteristic.GetRecommendedBuildingSlots();
                for (var i = 0; i < recommendedBuildingSlots.Length && selectedSlot == null; i++)
                {
                    var recommendedBuildingSlot = recommendedBuildingSlots[i];
                    for (var j = 0; j < availableSlots.Count; j++)
                    {
                        var buildingSlotView = availableSlots[j];
                        if (buildingSlotView.CurrentSlotWod.Id == recommendedBuildingSlot)
                        {
                            selectedSlot = buildingSlotView;
                            break;
                        }
                    }
                }

                if (selectedSlot == null)
                {
                    // The int overload of Random.Range excludes its upper bound, so the index
                    // stays within the list.
                    selectedSlot = availableSlots[Random.Range(0, availableSlots.Count)];
                }
            }

            return selectedSlot;
        }

        private static Vector3 GetSlotPosition(BuildingSlotView buildingSlot)
        {
            return buildingSlot.transform.position + buildingSlot.HighlightingOffset;
        }

        private void OnWorldScrollToBuildingSlot(WorldScrollToBuildingSlotEvent eventData)
        {
            // GetSlotViewById returns null for an unknown id, and the event is then ignored.
            var buildingSlot = GetSlotViewById(eventData.BuildingSlot.Id);
            if (buildingSlot == null)
            {
                return;
            }

            EventsManager.SendEvent(new WorldScrollToPositionEvent().Set(buildingSlot.transform.position));
        }

        #region Init & Verify

        private void Init()
        {
            SpawnSlotModels();

            // Stops at the shorter of the two lengths; the views past MainBaseSlots get no
            // definition here.
            for (var i = 0; i < _buildingsMetadata.MainBaseSlots.Length && i < _buildingSlots.Count; i++)
            {
                _buildingSlots[i].SetCurrentSlotWod(_buildingsMetadata.MainBaseSlots[i]);
            }
        }

        private void SpawnSlotModels()
        {
            for (var i = 0; i < _buildingViewSlots.childCount; i++)
            {
                Transform placeholder = _buildingViewSlots.GetChild(i);
                var slotData = placeholder.GetComponent<BuildingSlotData>();
                if (slotData != null)
                {
                    // Instantiated under its placeholder, so the slot takes that placeholder's
                    // position.
                    GameObject slotView = Instantiate(slotData.Prefab, placeholder);
                    ShaderHelper.ApplyShaders(slotView.gameObject);
                    _buildingSlots.Add(slotView.GetComponent<BuildingSlotView>());
                }
            }

            Transform terrain = Instantiate(_terrainPrefab);
            terrain.transform.SetParent(transform);
            ShaderHelper.ApplyShaders(terrain.gameObject);
        }

        private BuildingSlotView GetSlotViewById(long id)
        {
            for (var i = 0; i < _buildingSlots.Count; i++)
            {
                if (_buildingSlots[i].CurrentSlotWod.Id == id)
                {
                    return _buildingSlots[i];
                }
            }

            return null;
        }

        #endregion


        #region Loading

        /// <summary>
        /// Restarting rather than queuing means only the latest map is applied. A
        /// first-initialization pass that is cut short leaves _isFirstInitialization true, so the
        /// next pass also runs as a first initialization.
        /// </summary>
        private void Verify(Dictionary<int, IBuilding> buildingsSlots)
        {
            if (_updateCoroutine != null)
            {
                StopCoroutine(_updateCoroutine);
            }

            _updateCoroutine = StartCoroutine(VerifyCoroutine(buildingsSlots));
        }

        private IEnumerator VerifyCoroutine(Dictionary<int, IBuilding> buildingsSlots)
        {
            // A null map ends the pass without clearing _isFirstInitialization.
            if (buildingsSlots == null)
            {
                yield break;
            }

            // Wait for one frame to let the scene load.
            yield return null;

            Dictionary<int, IBuilding>.ValueCollection buildingsSlotsValues = buildingsSlots.Values;
            var index = 0;

            foreach (IBuilding buildingsSlot in buildingsSlotsValues)
            {
                Verify(buildingsSlot, _isFirstInitialization);
                if (_isFirstInitialization)
                {
                    // With 2 per frame and 5 buildings, buildings 1–2 run in one frame, 3–4 in the
                    // next and 5 in a third; later passes handle every building in a single frame.
                    if (++index % _buildingsPerFrame == 0)
                    {
                        yield return null;
                    }
                }
            }

            _isFirstInitialization = false;
        }

        /// <summary>
        /// Unknown slot ids and unknown building ids are logged and skipped without Refresh.
        /// Refresh runs after the removal or load has been started; the loads finish later through
        /// their promises.
        /// </summary>
        private void Verify(IBuilding buildingSlotData, bool isFirstInitialization)
        {
            var slotView = GetSlotViewById(buildingSlotData.SlotId);
            if (slotView == null)
            {
                Debug.LogWarningFormat("Slot not found, id is: {0}", buildingSlotData.SlotId);
                return;
            }

            if (!buildingSlotData.IsEmpty)
            {
                var currentBuildingWod = _buildingsSystem.GetBuildingWod(buildingSlotData.BuildingId);
                if (currentBuildingWod == null)
                {
                    Debug.LogWarningFormat("BuildingId not found, id is: {0}", buildingSlotData.BuildingId);
                    return;
                }

                AddOrUpgradeBuilding(buildingSlotData, isFirstInitialization, slotView, currentBuildingWod);
            }
            else
            {
                RemoveBuilding(slotView);
            }

            slotView.Refresh(buildingSlotData);
        }

        private static void RemoveBuilding(BuildingSlotView slotView)
        {
            // Cleared first so later comparisons in HandleBuildingWithoutTask see the slot as
            // holding nothing.
            slotView.CurrentBuildingWod = null;

            if (slotView.IsBuildingAdded)
            {
                slotView.RemoveBuildingObject();
            }

            if (slotView.IsConstructionAnimationAdded)
            {
                slotView.RemoveConstructionObject();
            }
        }

        private void AddOrUpgradeBuilding(IBuilding buildingSlotData, bool isFirstInitialization, BuildingSlotView slotView, IBuildingWod currentBuildingWod)
        {
            // Whether a task is active comes from the building system by slot id, not from the
            // building data.
            var isTaskActive = _buildingsSystem.IsBuildingUnderConstruction(buildingSlotData.SlotId);

            if (!isTaskActive)
            {
                HandleBuildingWithoutTask(slotView, isFirstInitialization, currentBuildingWod);
            }
            else
            {
                // A construction animation is added only for a level 1 building that has none yet.
                // Upgrades get the upgrade state instead.
                var isAddConstruction = currentBuildingWod.Level == 1 && !slotView.IsConstructionAnimationAdded;
                HandleBuildingWithTask(isFirstInitialization, slotView, currentBuildingWod, isAddConstruction);
            }
        }

        /// <summary>
        /// A slot with a construction animation but no active task is told to stop it and loads any
        /// model swap that HandleBuildingWithTask flagged. A first initialization loads the model
        /// silently. A different definition (compared by reference) loads the new model and then
        /// plays the instant-build animation. Otherwise a missing model is loaded with that
        /// animation, and a pending flag reloads the current model.
        /// </summary>
        private void HandleBuildingWithoutTask(BuildingSlotView slotView, bool isFirstInitialization,
            IBuildingWod currentBuildingWod)
        {
            if (slotView.IsConstructionAnimationAdded)
            {
                slotView.ApplyConstructionState(ConstructionAnimationState.StopConstruction);
                if (slotView.NeedUpdateBuildingView)
                {
                    slotView.NeedUpdateBuildingView = false;
                    LoadBuildingToSlot(
                        slotView,
                        slotView.CurrentBuildingWod);
                }
            }
            else if (isFirstInitialization)
            {
                slotView.CurrentBuildingWod = currentBuildingWod;
                LoadBuildingToSlot(
                    slotView,
                    slotView.CurrentBuildingWod);
            }
            // Different buildings
            else if (slotView.CurrentBuildingWod != currentBuildingWod)
            {
                slotView.CurrentBuildingWod = currentBuildingWod;
                LoadBuildingToSlot(
                        slotView,
                        slotView.CurrentBuildingWod)
                    .Then(() => { ShowInstantBuildAnimation(slotView); });
            }
            else
            {
                if (!slotView.IsBuildingAdded)
                {
                    LoadBuildingToSlot(
                            slotView,
                            slotView.CurrentBuildingWod)
                        .Then(() => { ShowInstantBuildAnimation(slotView); });
                }
                
                if (slotView.NeedUpdateBuildingView)
                {
                    slotView.NeedUpdateBuildingView = false; 
                    LoadBuildingToSlot(
                        slotView,
                        slotView.CurrentBuildingWod);
                }
            }
        }

        /// <summary>
        /// On a first initialization the slot shows the previous-level model, or the level 1 model
        /// itself, with the animation in the under-construction state. Otherwise the animation is
        /// added only if none exists, and for level 1 the model loads after it.
        /// NeedUpdateBuildingView is set above level 1 so HandleBuildingWithoutTask swaps in the
        /// new model when the task ends.
        /// </summary>
        private void HandleBuildingWithTask(bool isFirstInitialization, BuildingSlotView slotView,
            IBuildingWod currentBuildingWod, bool isAddConstruction)
        {
            slotView.CurrentBuildingWod = currentBuildingWod;
            ConstructionAnimationState initialAnimState = isAddConstruction
                ? ConstructionAnimationState.StartConstruction
                : ConstructionAnimationState.StartUpgrade;

            var isLevel0Building = slotView.CurrentBuildingWod.Level == 1;
            var previousBuildingId = _buildingsSystem.GetPreviousLevelBuildingId(slotView.CurrentSlotWod.Id);
            // Level 1 has no lower level, so the building's own definition is shown; higher levels
            // show the definition of the previous level id that the building system reports.
            var previousBuilding = isLevel0Building ? slotView.CurrentBuildingWod : _buildingsSystem.GetBuildingWod(previousBuildingId);
            if (isFirstInitialization)
            {
                initialAnimState = ConstructionAnimationState.IsUnderConstruction;
                slotView.NeedUpdateBuildingView = !isLevel0Building;
                LoadBuildingToSlot(
                        slotView,
                        previousBuilding)
                    .Then(() =>
                        AddConstructionAnimation(initialAnimState, slotView));
            }
            else if (!slotView.IsConstructionAnimationAdded)
            {
                slotView.NeedUpdateBuildingView = !isLevel0Building;
                AddConstructionAnimation(initialAnimState, slotView)
                    .Then(() =>
                    {
                        if (isLevel0Building)
                        {
                            LoadBuildingToSlot(
                                slotView,
                                slotView.CurrentBuildingWod);
                        }
                    });
            }
        }

        #endregion

        /// <summary>
        /// The slot's own animation asset is used when its Guid is set. The pooled animation is
        /// attached to the slot and then given its initial state before the returned promise
        /// continues.
        /// </summary>
        private IPromise AddConstructionAnimation(ConstructionAnimationState initialState, BuildingSlotView slotView)
        {
            var animationAssetName = string.IsNullOrEmpty(slotView.ConstructionAnimationPrefab.Guid)
                ? _constructionAnimation.AssetName
                : slotView.ConstructionAnimationPrefab.AssetName; 
            return AssetProvider.GetPrefab(animationAssetName)
                .Then(result =>
                {
                    var animation = result.GetPoolObject().GetComponent<BuildingConstructionAnimation>();
                    slotView.AddAnimation( animation);
                    animation.ApplyState(initialState);
                });
        }

        /// <summary>
        /// An existing building object is removed only after the new prefab has been fetched, so
        /// the old model stays visible while loading. Unity's overloaded equality treats a
        /// destroyed slot view as null, so a slot destroyed during the load gets no object.
        /// </summary>
        private IPromise LoadBuildingToSlot(BuildingSlotView slotView, IBuildingWod buildingWod)
        {
            string buildingPrefabName = _buildingsSystem.GetBuildingPrefabName(buildingWod);
            return AssetProvider.GetPrefab(buildingPrefabName)
                .Then(prefab =>
                {
                    if (slotView.IsBuildingAdded)
                    {
                        slotView.RemoveBuildingObject();
                    }
                })
                .Then(result =>
                {
                    if (slotView != null)
                    {
                        slotView.AddBuildingObject(Instantiate(result).GetComponent<BuildingView>());
                    }
                });
        }
        
        public static void ShowInstantBuildAnimation(BuildingSlotView slotView)
        {
            slotView.ShowInstantBuildAnimation();
        }
    }
}
