/*
 * Presents one city building slot in the world and keeps its visuals in step with game state: the
 * placed building, its level plate, any construction animation, premium lock overlays and
 * production boost effects. It reads slot and building state from the lazily fetched building,
 * balancing and requirements systems, and reacts to slot, building and buff update events
 * registered in Start. Assigning CurrentBuildingWod re-subscribes to the next level's
 * requirements, so the "can upgrade" plate follows their fulfilment. Clicks open the building
 * screen for unlocked slots, a consumable purchase dialog for locked premium slots, or a
 * requirement message for other locked slots. SetCurrentSlotWod should run before the slot events
 * arrive, because lock and premium checks all key off CurrentSlotWod.
 */
using System;
using System.Collections.Generic;
using ElroRia.Millenium.Buildings;
using ElroRia.Millenium.Buildings.Events;
using ElroRia.Millenium.Inputs.World;
using ElroRia.Millenium.RequirementSystem;
using ElroRia.Moonshots.Millenium.Buildings.City;
using ElroRia.Moonshots.Millenium.Buildings.City.Animations;
using ElroRia.Moonshots.Millenium.Buildings.Metadata;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Millenium.Consumables.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using ElroRia.Millenium.Utils;
using ElroRia.Millenium.Balancing;
using ElroRia.Millenium.Balancing.Metadata;
using PELSALIA.Millennium;

namespace ElroRia.Moonshots.Millenium.Buildings.City
{
    public sealed class BuildingSlotView : MoonshotsMonoBehaviour, IWidgetModel, IWorldObjectClickable
    {
        [Comment("Offset to add to the base slot for adjusting the highlight", CommentAttribute.EMessageType.Info)]
        [SerializeField]
        private Vector3 _highlightingOffset = Vector3.zero;
        
        /// <summary>
        /// Objects that are deactivated while a non-premium slot is locked and switched on again on
        /// unlock; for premium slots CheckSlotVisibility also toggles them with the collider.
        /// </summary>
        [SerializeField]
        private GameObject[] _hiddenOnLocked;

        [SerializeField, NotNull]
        private GameObject _levelObjectNormal;

        [SerializeField, NotNull]
        private GameObject _levelObjectCanUpgradeNormal;

        [SerializeField]
        private List<TextMesh> _levelTxts = new List<TextMesh>();

        [SerializeField]
        private AssetReference _constructionAnimationPrefab;

        [SerializeField, NotNull]
        private StatsMetadata _statsMetadata;

        public bool NeedUpdateBuildingView;
        [SerializeField]
        private GameObject _premiumSlotLockedPrefab;
        [SerializeField]
        private GameObject _premiumSlotUnLockedEffectPrefab;
        /// <summary>
        /// Identifies the game constant holding the mining rig level from which locked premium
        /// slots become visible; CheckSlotVisibility falls back to 0 when the stat is missing,
        /// which shows them at any level.
        /// </summary>
        [SerializeField]
        private WodIdAsset _premiumSlotsDisplayedAtMiningRigLevel;
        [SerializeField]
        private GenericDialogParameters _slotLockedDialogParameters;
        [SerializeField]
        private AssetReference _useConsumableDialog;

        

        public Vector3 HighlightingOffset
        {
            get
            {
                return _highlightingOffset;
            }
        }

        public AssetReference ConstructionAnimationPrefab
        {
            get
            {
                return this._constructionAnimationPrefab;
            }
        }

        /// <summary>
        /// Set through SetCurrentSlotWod; while it is null, IsLocked reports true and IsPremium
        /// reports false.
        /// </summary>
        public BuildingSlotWod CurrentSlotWod { get; private set; }

        private IBuildingWod _buildingWod;
        /// <summary>
        /// The setter calls UpdateLevels right away, so assigning a new building definition
        /// re-subscribes to requirements and refreshes the level plate and level texts.
        /// </summary>
        public IBuildingWod CurrentBuildingWod
        {
            get
            {
                return this._buildingWod;
            }
            set
            {
                this._buildingWod = value;
                this.UpdateLevels();
            }
        }

        private Collider _currentCollider;
        /// <summary>
        /// The collider is looked up once and cached; because Unity's null check is used, a
        /// destroyed collider triggers a fresh lookup.
        /// </summary>
        public Collider CurrentCollider
        {
            get
            {
                if (_currentCollider == null)
                {
                    _currentCollider = GetComponent<Collider>();
                }

                return _currentCollider;
            }
        }

        /// <summary>
        /// Supplied by Refresh; click handling does nothing until it is set, and Id reports 0 while
        /// it is null.
        /// </summary>
        public IBuilding Model { get; private set; }

        private BuildingView _buildingView;
        private BuildingConstructionAnimation _constructionAnimation;

        private GameObject _premiumSlotLockedInstance;
        /// <summary>
        /// Holds the message key taken from _slotLockedDialogParameters on the first locked-slot
        /// click, so later clicks reuse it after the key is cleared from the parameters.
        /// </summary>
        private LocalizationKey _slotLockedDescCacheKey;
        private MillenniumBuildingSystem _millenniumBuildingSystem;
        private MillenniumBalancingSystem _millenniumBalancingSystem;
        private MillenniumRequirementsSystem _millenniumRequirementsSystem;
        /// <summary>
        /// The requirements of the next building level that are currently monitored; keeping the
        /// list lets UpdateLevels and OnDestroy unsubscribe exactly what was subscribed.
        /// </summary>
        private List<IActualRequirementWod> _nextBuildingRequirements = new List<IActualRequirementWod>();

        /// <summary>
        /// The system properties fetch their system through Systems.Get on first use and cache it
        /// for later calls.
        /// </summary>
        private MillenniumBuildingSystem BuildingSystem
        {
            get
            {
                if (_millenniumBuildingSystem == null)
                {
                    _millenniumBuildingSystem = Systems.Get<MillenniumBuildingSystem>();
                }

                return _millenniumBuildingSystem;
            }
        }

        private MillenniumBalancingSystem BalancingSystem
        {
            get
            {
                if (_millenniumBalancingSystem == null)
                {
                    _millenniumBalancingSystem = Systems.Get<MillenniumBalancingSystem>();
                }

                return _millenniumBalancingSystem;
            }
        }

        private MillenniumRequirementsSystem MillenniumRequirementsSystem
        {
            get
            {
                if (_millenniumRequirementsSystem == null)
                {
                    _millenniumRequirementsSystem = Systems.Get<MillenniumRequirementsSystem>();
                }

                return _millenniumRequirementsSystem;
            }
        }

        /// <summary>
        /// With no building, both level plates are hidden; otherwise requirement monitoring moves
        /// from the old list to the next level's requirements, then the plate and level texts are
        /// refreshed.
        /// </summary>
        private void UpdateLevels()
        {
            if (CurrentBuildingWod == null)
            {
                _levelObjectCanUpgradeNormal.SetActive(false);
                _levelObjectNormal.SetActive(false);
            }
            else
            {
                MillenniumRequirementsSystem reqSystem = MillenniumRequirementsSystem;
                MillenniumBuildingSystem bldSystem = BuildingSystem;

                // The old requirements are unsubscribed before the list is cleared; otherwise they
                // would keep calling OnRequirementChanged after a level change.
                UnMonitorRequirements(reqSystem, _nextBuildingRequirements, OnRequirementChanged);
                _nextBuildingRequirements.Clear();

                // When the building is at its top level, no next definition is found, the list
                // stays empty and UpdateLevelPlate receives hasNextLevel false, so the normal
                // plate is shown.
                IBuildingWod nextWod = bldSystem.GetBuildingWod(CurrentBuildingWod.NextLevelWodId);
                if (nextWod != null)
                {
                    _nextBuildingRequirements.AddRange(nextWod.Requirements);
                }

                MonitorRequirements(reqSystem, _nextBuildingRequirements, OnRequirementChanged);
                UpdateLevelPlate(reqSystem, _nextBuildingRequirements, nextWod != null);
                // All level texts show the same value, which is one lower while the slot is under
                // construction; see GetBuildingLevel.
                for (int i = 0; i < _levelTxts.Count; i++)
                {
                    _levelTxts[i].text = GetBuildingLevel().ToString();
                }
            }
        }

        /// <summary>
        /// Returns without doing anything when no requirements system is given, so OnDestroy can
        /// call it during teardown.
        /// </summary>
        public void UnMonitorRequirements(RequirementsSystem requirementSystem,
            IList<IActualRequirementWod> requirementsList, Action<bool> changedCallback)
        {
            if (requirementSystem == null)
            {
                return;
            }

            for (int i = 0; i < requirementsList.Count; i++)
            {
                IActualRequirementWod requirement = requirementsList[i];
                requirementSystem.UnMonitorRequirement(requirement, changedCallback);
            }
        }

        /// <summary>
        /// Each requirement is subscribed with the same callback, so one change to any of them
        /// re-evaluates the whole plate.
        /// </summary>
        public void MonitorRequirements(RequirementsSystem requirementSystem,
            IList<IActualRequirementWod> requirementsList, Action<bool> changedCallback)
        {
            for (int i = 0; i < requirementsList.Count; i++)
            {
                IActualRequirementWod requirement = requirementsList[i];
                requirementSystem.MonitorRequirement(requirement, changedCallback);
            }
        }

        /// <summary>
        /// The flag passed in is ignored: all monitored requirements are checked again, because the
        /// plate depends on every one of them being met.
        /// </summary>
        private void OnRequirementChanged(bool isRequirementMet)
        {
            if (CurrentBuildingWod == null)
            {
                return;
            }

            MillenniumRequirementsSystem reqSystem = MillenniumRequirementsSystem;
            MillenniumBuildingSystem bldSystem = BuildingSystem;
            IBuildingWod nextWod = bldSystem.GetBuildingWod(CurrentBuildingWod.NextLevelWodId);
            UpdateLevelPlate(reqSystem, _nextBuildingRequirements, nextWod != null);
        }

        /// <summary>
        /// The "can upgrade" plate shows only when a next level exists and every requirement is
        /// fulfilled; an empty list with a next level also counts as a match. Example: three
        /// requirements with the second unmet gives false, so the normal plate is active.
        /// </summary>
        private void UpdateLevelPlate(RequirementsSystem requirementsSystem, IList<IActualRequirementWod> requirements, bool hasNextLevel)
        {
            bool conditionMatch = hasNextLevel;

            int count = requirements.Count;
            for (int i = 0; i < count; i++)
            {
                IActualRequirementWod requirement = requirements[i];
                conditionMatch = conditionMatch && requirementsSystem.GetFulfilled(requirement);
            }

            _levelObjectNormal.SetActive(!conditionMatch);
            
            _levelObjectCanUpgradeNormal.SetActive(conditionMatch);
        }

        /// <summary>
        /// Reports the stored level, or one less while the slot is under construction, clamped to
        /// at least 1. Example: level 5 under construction shows 4, and level 1 still shows 1.
        /// </summary>
        private int GetBuildingLevel()
        {
            int level = this.CurrentBuildingWod.Level;

            BuildingSystem buildingSystem = Systems.Get<BuildingSystem>();
            if (buildingSystem.IsBuildingUnderConstruction(CurrentSlotWod.Id))
            {
                level = Mathf.Max(1, level - 1);
            }

            return level;
        }

        private void Start()
        {
            // The slot, buff and building update events drive lock state, boost effects and
            // premium visibility for the rest of this object's life; OnDestroy removes them again.
            this.Listeners()
                .Add<SlotsUpdatedEvent>(OnSlotsUpdatedEvent)
                .Add<PlayerActiveBuffUpdatedEvent>(this.OnPlayerActiveBuffUpdatedEvent)
                .Add<BuildingsUpdatedEvent>(OnBuildingsUpdatedEvent);
            // Runs once at start so premium slots get correct visibility before any update event
            // arrives.
            CheckSlotVisibility();
        }

        /// <summary>
        /// Recycles the construction animation and drops the requirement subscriptions and event
        /// listeners, so no callback reaches this destroyed object.
        /// </summary>
        private void OnDestroy()
        {
            RemoveConstructionObject();
            RequirementsSystem req = Systems.Get<RequirementsSystem>();
            UnMonitorRequirements(req, _nextBuildingRequirements, OnRequirementChanged);
            this.Listeners().RemoveAll();
        }

        /// <summary>
        /// Applies only to premium slots: it decides whether the locked overlay, the collider and
        /// the hidden-on-lock objects are shown, based on the lock state, whether a building is
        /// placed and the mining rig level.
        /// </summary>
        private void CheckSlotVisibility()
        {
            if (IsPremium())
            {
                bool locked = IsLocked();
                bool buildingAdded = IsBuildingAdded;
                Collider col = CurrentCollider;
                // A premium slot that is already clickable and either has a building or is
                // unlocked needs no change; a disabled or missing collider always goes through the
                // full evaluation.
                if (col != null && col.enabled)
                {
                    if (buildingAdded || !locked)
                    {
                        return;
                    }
                }

                ValueStat displayedAtValueStat = _statsMetadata.GetGameConstantValueStat(_premiumSlotsDisplayedAtMiningRigLevel.Id);
                int displayedAtLevel = (displayedAtValueStat != null) ? (int)displayedAtValueStat.Value : 0;

                int miningRigLevel = BuildingSystem.GetMiningRigLevel();
                // Example: with the constant at 3 and the mining rig at level 2, canShowLocked is
                // false, so a locked empty premium slot hides its overlay, collider and
                // hidden-on-lock objects until the rig reaches level 3.
                bool canShowLocked = miningRigLevel >= displayedAtLevel;

                if (_premiumSlotLockedInstance != null)
                {
                    // The locked overlay is shown only when the slot is locked and the rig level
                    // allows locked slots to be displayed.
                    bool state = canShowLocked && locked;
                    if (_premiumSlotLockedInstance.activeSelf != state)
                    {
                        _premiumSlotLockedInstance.SetActive(state);
                    }
                }

                // The slot is interactive and visible when locked slots may be shown, when a
                // building already stands on it, or when it is unlocked.
                bool active = (canShowLocked || buildingAdded || (!locked));
                if (col != null && col.enabled != active)
                {
                    col.enabled = active;
                }

                // The activeSelf checks avoid calling SetActive when the state would not change.
                foreach (GameObject go in _hiddenOnLocked)
                {
                    if (go.activeSelf != active)
                    {
                        go.SetActive(active);                        
                    }
                }
            }
        }

        /// <summary>
        /// Stores the slot definition and, when its id appears in any main base slot group of the
        /// game config, applies the locked presentation immediately.
        /// </summary>
        public void SetCurrentSlotWod(BuildingSlotWod mainBaseSlot)
        {
            CurrentSlotWod = mainBaseSlot;

            MillenniumBalancingSystem balancingSystem = BalancingSystem;
            foreach (MainBaseSlotGroup slotGroup in balancingSystem.Config.GameConfig.MainBaseSlotsGroups)
            {
                foreach (ElroRia.Millenium.Balancing.Metadata.TargetWod target in slotGroup.Slots)
                {
                    if (CurrentSlotWod.Id == target.TargetWodId)
                    {
                        OnSlotLocked();
                        // The break only leaves the inner loop, so a slot listed in several groups
                        // calls OnSlotLocked once per group; repeating the call has no further
                        // effect.
                        break;
                    }
                }
            }
        }

        public bool IsBuildingAdded
        {
            get
            {
                return _buildingView != null;
            }
        }

        /// <summary>
        /// Parents the view to this slot at the local origin and hides it while a construction or
        /// upgrade animation is starting; it then applies current boosts and refreshes the level
        /// plate.
        /// </summary>
        public void AddBuildingObject(BuildingView view)
        {
            _buildingView = view;
            _buildingView.Visible = IsBuildingActive;
            _buildingView.transform.SetParent(gameObject.transform, false);
            _buildingView.transform.localPosition = Vector3.zero;

            // Applies boosts that are already active now, since PlayerActiveBuffUpdatedEvent only
            // covers later changes.
            ShowProductionBoostEffect(Systems.Get<BuffsSystem>().ActiveBuffs);

            UpdateLevels();
        }

        /// <summary>
        /// Destroys the placed building's GameObject and clears the reference, so IsBuildingAdded
        /// becomes false.
        /// </summary>
        public void RemoveBuildingObject()
        {
            Destroy(_buildingView.gameObject);
            _buildingView = null;
        }

        public void Refresh(IBuilding building)
        {
            Model = building;
        }

        public bool IsClickable 
        {
            get 
            {
                return true;
            }
        }

        public int Priority 
        {
            get 
            {
                 return 2;
             }
        }

        public long Id 
        {
            get 
            {
                // Returns 0 while no model has been set.
                return (Model != null ? Model.BuildingId : 0);
            }
        }

        public bool BlocksRaycasts
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Does nothing without a model. An unlocked slot opens its building screen; a locked
        /// premium slot opens the consumable dialog for its unlock cost; any other locked slot
        /// shows a generic dialog naming the first unlock requirement.
        /// </summary>
        public void OnWorldObjectClicked(InputEvent eventData)
        {
            if (Model == null)
            {
                return;
            }

            if (!IsLocked())
            {
                new OpenBuildingScreenEvent().Set(Model.SlotId, null).SendEvent();
            }
            else
            {
                MillenniumBuildingSystem bldSystem = BuildingSystem;
                if (IsPremium())
                {
                    ConsumablesSystem consSystem = Systems.Get<ConsumablesSystem>();
                    // Only the first cost entry is used; with no costs the consumable id stays 0
                    // and the quantity 1.
                    IQuantityItemWod[] reqConsumables = bldSystem.GetPremiumSlotCosts(Model.SlotId);

                    int consId = 0;
                    int quantity = 1;
                    if (reqConsumables != null && reqConsumables.Length > 0)
                    {
                        consId = reqConsumables[0].Id;
                        quantity = (int)reqConsumables[0].Quantity;
                    }

                    int consQuantity = Systems.Get<InventorySystem>().GetConsumableCountById(consId, 0);
                    // Example: a cost of 2 and an inventory of 1 gives false, so the dialog offers
                    // TakeToShop and gets no purchase callback; with 2 or more it offers Use and
                    // calls BuySlot.
                    bool hasEnoughConsumable = consQuantity >= quantity;

                    ElroRia.Millenium.Consumables.Widgets.ConsumableEntry.ActionType actionType = hasEnoughConsumable ? ElroRia.Millenium.Consumables.Widgets.ConsumableEntry.ActionType.Use : ElroRia.Millenium.Consumables.Widgets.ConsumableEntry.ActionType.TakeToShop;
                    Action<int> purchaseCallback = null;
                    if (hasEnoughConsumable)
                    {
                        purchaseCallback = BuySlot;
                    }

                    ElroRia.Millenium.Consumables.Widgets.Dialogs.ConsumableUseDialogParameters consParams = new ElroRia.Millenium.Consumables.Widgets.Dialogs.ConsumableUseDialogParameters().Set(purchaseCallback, actionType, consId, consSystem.PlayerStoreId, null, quantity);
                    new OpenDialog().Set(_useConsumableDialog.AssetName, consParams).SendEvent();
                }
                else
                {
                    // On the first click the message key is moved out of the shared dialog
                    // parameters into the cache, so the dialog shows only the Message text
                    // composed here.
                    if (_slotLockedDescCacheKey == null)
                    {
                        _slotLockedDescCacheKey = _slotLockedDialogParameters.MessageKey;
                        _slotLockedDialogParameters.MessageKey = null;
                    }

                    string lockedMsg = _slotLockedDescCacheKey.Text();
                    IActualRequirementWod[] actualRequirements = bldSystem.GetLockedSlotRequirements(Model.SlotId);
                    // With no requirement the plain message is used; otherwise the first
                    // requirement's description, colored by whether it is met, is inserted into
                    // the message text.
                    if (actualRequirements != null && actualRequirements.Length > 0)
                    {
                        RequirementsSystem reqSystem = Systems.Get<RequirementsSystem>();
                        string colorized = reqSystem.GetColorizedDescription(actualRequirements[0], reqSystem.RequirementMetColor, reqSystem.RequirementUnmetColor);
                        lockedMsg = _slotLockedDescCacheKey.Text(colorized);
                    }

                    _slotLockedDialogParameters.Message = lockedMsg;

                    new OpenGenericDialog(_slotLockedDialogParameters).SendEvent();
                }
            }
        }

        /// <summary>
        /// The consumable id is ignored; buying is requested by slot id, and the lock change is
        /// expected back through slot update events.
        /// </summary>
        private void BuySlot(int consumableId)
        {
            new BuyMainBasePremiumSlotEvent(Model.SlotId).SendEvent();
        }

        private void OnBuildingsUpdatedEvent(BuildingsUpdatedEvent eventData)
        {
            CheckSlotVisibility();
        }

        /// <summary>
        /// Ignored until the slot definition is set or when the event has no locked list; otherwise
        /// the slot is locked or unlocked according to whether its id is in that list, then premium
        /// visibility is rechecked.
        /// </summary>
        private void OnSlotsUpdatedEvent(SlotsUpdatedEvent eventData)
        {
            if (CurrentSlotWod != null && eventData.SlotsLocked != null)
            {
                if (eventData.SlotsLocked.Contains(CurrentSlotWod.Id))
                {
                    OnSlotLocked();
                }
                else
                {
                    // Passes the start-up flag so the unlock effect is not played for slots that
                    // are already unlocked when the game loads.
                    OnSlotUnlocked(eventData.IsGameStartingUp);
                }

                CheckSlotVisibility();
            }
        }

        /// <summary>
        /// Non-premium slots hide their hidden-on-lock objects; premium slots get the locked
        /// overlay instead, created only once.
        /// </summary>
        private void OnSlotLocked()
        {
            if (!IsPremium())
            {
                for (int i = 0; i < _hiddenOnLocked.Length; i++)
                {
                    _hiddenOnLocked[i].SetActive(false);
                }
            }
            else if (_premiumSlotLockedInstance == null)
            {
                _premiumSlotLockedInstance = (GameObject)Instantiate(_premiumSlotLockedPrefab, transform, false);                
            }
        }

        /// <summary>
        /// Shows the hidden-on-lock objects again and, when a premium overlay exists, removes it.
        /// </summary>
        private void OnSlotUnlocked(bool isGameStartingUp)
        {
            for (int i = 0; i < _hiddenOnLocked.Length; i++)
            {
                _hiddenOnLocked[i].SetActive(true);
            }

            if (_premiumSlotLockedInstance != null)
            {
                // The unlock effect is instantiated under the slot but is not tracked here.
                if (!isGameStartingUp)
                    Instantiate(_premiumSlotUnLockedEffectPrefab, transform, false);
                Destroy(_premiumSlotLockedInstance);
                _premiumSlotLockedInstance = null;
            }
        }

        /// <summary>
        /// Unsubscribing before recycling keeps the pooled animation from calling back into this
        /// slot after it is reused elsewhere.
        /// </summary>
        public void RemoveConstructionObject()
        {
            if (_constructionAnimation)
            {
                _constructionAnimation.StateFinished -= OnConstructionStateFinished;
                _constructionAnimation.gameObject.Recycle();
                _constructionAnimation = null;
            }
        }

        public void ApplyConstructionState(ConstructionAnimationState state)
        {
            _constructionAnimation.ApplyState(state);
        }

        /// <summary>
        /// The building stays hidden while the construction animation is in its StartConstruction
        /// or StartUpgrade state; with no animation it is always active.
        /// </summary>
        private bool IsBuildingActive
        {
            get
            {
                return _constructionAnimation == null || (_constructionAnimation.State != ConstructionAnimationState.StartConstruction && _constructionAnimation.State != ConstructionAnimationState.StartUpgrade);
            }
        }

        /// <summary>
        /// An animation in its StopConstruction state counts as finished, so this reports false for
        /// it.
        /// </summary>
        public bool IsConstructionAnimationAdded
        {
            get
            {
                return _constructionAnimation != null && _constructionAnimation.State != ConstructionAnimationState.StopConstruction;
            }
        }

        /// <summary>
        /// Subscribes to the animation's state changes and positions it at this slot;
        /// RemoveConstructionObject undoes the subscription.
        /// </summary>
        public void AddAnimation(BuildingConstructionAnimation view)
        {
            _constructionAnimation = view;
            _constructionAnimation.StateFinished += OnConstructionStateFinished;
            _constructionAnimation.RefreshPosition(gameObject.transform);
        }

        /// <summary>
        /// When the stop state finishes, the animation is recycled and the building shown; when the
        /// start state finishes, the building is revealed under the ongoing animation.
        /// </summary>
        private void OnConstructionStateFinished(ConstructionAnimationState state)
        {
            if (state == ConstructionAnimationState.StopConstruction)
            {
                RemoveConstructionObject();
                if (_buildingView != null)
                {
                    _buildingView.Visible = true;
                }
            }
            else if (state == ConstructionAnimationState.StartConstruction)
            {
                _buildingView.Visible = true;
            }
        }

        private void OnPlayerActiveBuffUpdatedEvent(PlayerActiveBuffUpdatedEvent eventData)
        {
            if (eventData != null && eventData.ActiveBuffs != null)
            {
                this.ShowProductionBoostEffect(eventData.ActiveBuffs);
            }
        }

        /// <summary>
        /// Buildings without a production type ("None") are skipped. The effect ends up shown
        /// exactly when some active buff maps to the building's production type; with no buffs it
        /// is hidden.
        /// </summary>
        private void ShowProductionBoostEffect(IList<IActiveBuff> activeBuffs)
        {
            if (_buildingWod != null && _buildingWod.ProductionType != "None")
            {

                    if (activeBuffs.Count > 0)
                    {
                        for (int i = 0; i < activeBuffs.Count; i++)
                        {
                            string boostProductionType = Systems.Get<ConsumablesSystem>().GetProductionTypeByTimedBuffId(activeBuffs[i].WodId);
                            // Each non-matching buff turns the effect off, but a later match turns
                            // it on and stops the loop, so the last call decides the result.
                            if (!string.IsNullOrEmpty(boostProductionType) && _buildingWod.ProductionType == boostProductionType)
                            {
                                this.ShowProductionBoostEffectBuildingView(true);
                                break;
                            }
                            else
                            {
                                this.ShowProductionBoostEffectBuildingView(false);
                            }
                        }
                    }
                    else
                    {
                        this.ShowProductionBoostEffectBuildingView(false);
                    }
                }
        }

        private void ShowProductionBoostEffectBuildingView(bool shouldShowEffect)
        {
            if (_buildingView != null)
            {
                _buildingView.ShowProductionBoostEffect(shouldShowEffect);
            }
        }

        public void ShowInstantBuildAnimation()
        {
            if (_buildingView)
            {
                _buildingView.ShowInstantBuildAnimation();
            }
        }

        /// <summary>
        /// A slot with no definition counts as locked, so clicks on it never open the building
        /// screen.
        /// </summary>
        public bool IsLocked()
        {
            if (CurrentSlotWod != null)
                return BuildingSystem.IsSlotLocked(CurrentSlotWod.Id);
            else
                return true;
        }

        /// <summary>
        /// A slot with no definition counts as non-premium, so CheckSlotVisibility leaves it alone.
        /// </summary>
        public bool IsPremium()
        {
            if (CurrentSlotWod != null)
                return BuildingSystem.IsPremiumSlot(CurrentSlotWod.Id);
            else
                return false;
        }
    }
}
