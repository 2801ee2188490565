/*
 * Displays one unit or trap as a clickable tile with a name, icon, count and state icons, in
 * either the normal inventory or a hospital view. Initialization decides once whether the id is a
 * unit by asking the units system, and keeps the matching system for every later lookup. The
 * overlay, blocked, locked and in-progress images are spawned only when their state holds.
 * RefreshLockState later spawns or disposes each of them, so the tile follows state changes. A
 * click raises a selection event that carries the owning screen, so only that screen reacts.
 */
using System;
using PELSALIA.Millennium;
using ElroRia.Millenium.Research.Events;
using ElroRia.Millenium.Units.Data;
using ElroRia.Millenium.Units.Events;
using ElroRia.Millenium.Units.Widgets.Production;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;

namespace ElroRia.Millenium.Units.Widgets.Inventory
{
    [Serializable]
    public class UnitInventoryUnitEntry : ListEntry<UnitInventoryUnitEntryParameters>, IHasWodId, HasButton
    {
        [SerializeField]
        [SlotConstrain(typeof(ExpandingButton))]
        protected ExpandingButtonSlotContent Button;

        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent NameLabel;

        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent CountLabel;

        [SerializeField]
        [SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent UnitIconImage;

        [SerializeField]
        [SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent InProgressIcon;

        [SerializeField]
        [SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent LockOverlay;

        [SerializeField]
        [SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent LockedIcon;

        [SerializeField]
        [SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent BlockedIcon;

        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent ReviveCount;

        private CombatAssetSystem CombatAssetSystem { get; set; }

        private bool IsUnit { get; set; }

        protected override IPromise InitializeData()
        {
            // IsUnit and CombatAssetSystem are set here and read by the other members, so
            // ShowOverlay, ItemCount and ApplyParameters depend on InitializeData having run
            // first.
            IsUnit = Systems.Get<UnitsSystem>().HasAsset(Model.UnitOrTrapId);

            CombatAssetSystem = IsUnit ? Systems.Get<UnitsSystem>() : Systems.Get<TrapsSystem>();

            NameLabel.Parameters.Text = CombatAssetSystem.GeTitle(Model.UnitOrTrapId);
            UnitIconImage.Parameters.SpriteId = CombatAssetSystem.GetIconList(Model.UnitOrTrapId);

            CountLabel.Parameters.Text = ItemCount.ToQuantityString();

            Button.Parameters.Action = OnEntryClicked;

            // The overlay is set up as a filled image with its center filled before it may be
            // spawned.
            LockOverlay.Parameters.ImageType = Image.Type.Filled;
            LockOverlay.Parameters.FillCenter = true;

            IPromise lockOverlayPromise = ShowOverlay ? SpawnContentInLayout(LockOverlay, LockOverlay.Parameters) : Promise.Resolved();
            // The blocked icon is left out whenever the asset is locked, so an asset that is both
            // locked and blocked shows only the locked icon.
            IPromise blockedIconPromise = IsBlocked && !IsLocked ? SpawnContentInLayout(BlockedIcon, BlockedIcon.Parameters) : Promise.Resolved();
            IPromise lockedIconPromise = IsLocked ? SpawnContentInLayout(LockedIcon, LockedIcon.Parameters) : Promise.Resolved();
            IPromise progressIconPromise = IsInProgress ? SpawnContentInLayout(InProgressIcon, InProgressIcon.Parameters) : Promise.Resolved();

            // All spawns run together, and PostInit runs only after every promise resolves,
            // including the already resolved ones for hidden images.
            return Promise.All(
                base.InitializeData(),
                SpawnContentInLayout(Button, Button.Parameters),
                SpawnContentInLayout(UnitIconImage, UnitIconImage.Parameters),
                SpawnContentInLayout(NameLabel, NameLabel.Parameters),
                SpawnContentInLayout(CountLabel, CountLabel.Parameters),
                progressIconPromise,
                lockOverlayPromise,
                lockedIconPromise,
                blockedIconPromise,
                SpawnHospitalWidgets()
            ).Then(PostInit);
        }

        /// <summary>
        /// The overlay shows when the asset is blocked or locked, or for a unit in the hospital
        /// view while any hospital task exists, whichever units that task holds; &amp;&amp; stops
        /// before the cast unless IsUnit is true.
        /// </summary>
        private bool ShowOverlay => IsBlocked || IsLocked || (IsUnit && Model.DisplayInHospital && ((UnitsSystem)CombatAssetSystem).CurrentHospitalTask != null);

        private bool IsLocked => CombatAssetSystem.IsLocked(Model.UnitOrTrapId);
        private bool IsBlocked => CombatAssetSystem.IsBlocked(Model.UnitOrTrapId);
        /// <summary>
        /// In the hospital view, progress means the current hospital task holds this id; otherwise
        /// it means the system reports the asset in training.
        /// </summary>
        private bool IsInProgress => Model.DisplayInHospital ? IsProgressInHospital : CombatAssetSystem.IsUnitInTraining(Model.UnitOrTrapId);

        private bool IsProgressInHospital
        {
            get
            {
                HospitalTask hospitalTask = Systems.Get<UnitsSystem>().CurrentHospitalTask;
                // With no hospital task, or an amount of zero for this id, progress is false.
                return hospitalTask != null && hospitalTask.GetUnitAmount(Model.UnitOrTrapId) > 0;
            }
        }

        /// <summary>
        /// A unit in the hospital view counts its hospitalized number; in every other case,
        /// including a trap flagged for the hospital, the owned count is used.
        /// </summary>
        private long ItemCount => (IsUnit && Model.DisplayInHospital) ? Systems.Get<UnitsSystem>().GetHospitalizedCount(Model.UnitOrTrapId) : CombatAssetSystem.GetOwnedCount(Model.UnitOrTrapId);

        private IPromise SpawnHospitalWidgets()
        {
            // The revive label is spawned only for units in the hospital view; otherwise a
            // resolved promise keeps Promise.All complete.
            if (IsUnit && Model.DisplayInHospital)
            {
                ReviveCount.Parameters.Text = Model.FlagToReviveCount.ToQuantityString();
                return SpawnContentInLayout(ReviveCount, ReviveCount.Parameters);
            }
            return Promise.Resolved();
        }

        protected void PostInit()
        {
            // This runs after all spawns have resolved, and Dispose turns preserve aspect back off
            // before the base dispose.
            UnitIconImage.As<ImageWidget>().SetPreserveAspect(true);
        }

        public override void ApplyParameters(UnitInventoryUnitEntryParameters parameters)
        {
            // Name, icon and count are read from Model; only the revive count is taken from the
            // passed parameters.
            NameLabel.As<LabelWidget>().SetText(CombatAssetSystem.GetName(Model.UnitOrTrapId));
            UnitIconImage.As<ImageWidget>().SetSprite(CombatAssetSystem.GetIconList(Model.UnitOrTrapId));
            CountLabel.As<LabelWidget>().SetText(ItemCount.ToQuantityString());

            if (Model.DisplayInHospital)
            {
                ReviveCount.As<LabelWidget>().SetText(parameters.FlagToReviveCount.ToString());
            }

            RefreshLockState();
        }

        protected override IPromise OnDataChanged()
        {
            // A data change reapplies the current model, which also refreshes the lock state.
            ApplyParameters(Model);
            return base.OnDataChanged();
        }

        private void RefreshLockState()
        {
            // When unlocked, the blocked icon follows IsBlocked and any locked icon is disposed;
            // when locked, the locked icon is spawned if absent and the blocked icon is removed,
            // the same rule as in initialization.
            if (!IsLocked)
            {
                SpawnOrDestroyConsideringState(IsBlocked, BlockedIcon);
                if (LockedIcon.As<Widget>() != null) LockedIcon.Dispose();
            }
            else
            {
                if (LockedIcon.As<Widget>() == null) SpawnContentInLayout(LockedIcon, LockedIcon.Parameters);
                if (BlockedIcon.As<Widget>() != null) BlockedIcon.Dispose();
            }

            SpawnOrDestroyConsideringState(ShowOverlay, LockOverlay);
            SpawnOrDestroyConsideringState(IsInProgress, InProgressIcon);
        }

        /// <summary>
        /// Spawns only when the state holds and nothing is present, and disposes only when
        /// something is present, so repeated refreshes neither duplicate nor dispose twice.
        /// </summary>
        private void SpawnOrDestroyConsideringState(bool state, ImageSlotContent content)
        {
            if (state)
            {
                if (content.As<Widget>() == null) SpawnContentInLayout(content, content.Parameters);
            }
            else
            {
                if (content.As<Widget>() != null) content.Dispose();
            }
        }

        private void OnEntryClicked()
        {
            // ScreenSource is the tab that built this entry's parameters, which lets that tab tell
            // its own selections apart.
            EventsManager.SendEvent(new UnitInventoryItemSelectedEvent().Set(Model.UnitOrTrapId, Model.ScreenSource));
        }

        public override void Dispose()
        {
            UnitIconImage.As<ImageWidget>().SetPreserveAspect(false);
            base.Dispose();
        }

        public int GetWodId()
        {
            return Model.UnitOrTrapId;
        }

        public override bool Interactable { get => Button.As<ExpandingButton>().Interactable; set => Button.As<ExpandingButton>().Interactable = value; }
        public Button GetButton()
        {
            return Button.As<ExpandingButton>().GetButton();
        }

        protected override void AddListeners()
        {
            base.AddListeners();

            // Research updates refresh the lock state only outside the hospital view.
            if (!Model.DisplayInHospital)
            {
                this.Listeners().Add<ResearchUpdatedEvent>(OnReseachUpdated);
            }
        }

        private void OnReseachUpdated(ResearchUpdatedEvent eventData)
        {
            RefreshLockState();
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();
            // RemoveAll runs after the base removal and also clears the research listener added
            // here.
            this.Listeners().RemoveAll();
        }
    }
}
