/*
 * Presents one march as an entry in the task list, identified by its march id and built from a
 * timing, a returning flag, target coordinates and an owning base. Properties that depend on live
 * march state look the march up in MarchSystem on every read, and each of them falls back to a
 * default when the march is no longer found. Player actions become events or MarchSystem calls:
 * consumables send speed-up events, viewing opens the rally screen, and sorting defers to
 * MarchSystem for tasks of the same type.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf;
using Com.Elroria.Millennium.Protobuf.Marches;
using ElroRia.Millenium.Tasks.Data;
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium {
    public sealed class MarchTask : Task, ISpeedLimitedTask, ISpeedUpEligibleTask, IViewableTask {
        long _marchId;

        MarchSystem _marchSystem;

        public MarchTask(long marchId, TaskDuration taskDuration, bool isReturning, WorldMapCoordinates targetPosition, long owningBaseId, bool isMaxSpeed) : base(taskDuration) {
            IsReturning = isReturning;
            TargetPosition = targetPosition;
            _marchId = marchId;
            OwningBaseId = owningBaseId;
            IsMaxSpeed = isMaxSpeed;
        }

        public bool IsReturning { get; private set; }
        public WorldMapCoordinates TargetPosition { get; private set; }

        public bool IsMaxSpeed { get; private set; }
        public long OwningBaseId { get; private set; }

        /// <summary>
        /// Resolved from Systems on first access and cached in the field afterwards.
        /// </summary>
        MarchSystem MarchSystem { get { return _marchSystem != null ? _marchSystem : (_marchSystem = Systems.Get<MarchSystem>()); } }

        public override long UniqueIdPerType { get { return _marchId; } }

        /// <summary>
        /// A rally march reports RALLY; any other march, including one no longer found, reports
        /// MARCH. CompareTo groups tasks by this string.
        /// </summary>
        public override string Type {
            get {
                var type = "MARCH";
                var march = MarchSystem.GetMarch(UniqueIdPerType);
                if (march != null && MarchSystem.IsRally(march)) {
                    type = "RALLY";
                }

                return type;
            }
        }

        public bool ShouldBeViewed {
            get {
                var shouldBeViewed = false;
                var march = MarchSystem.GetMarch(UniqueIdPerType);
                // Only marches owned by someone else are viewable; own or missing marches give
                // false.
                if (march != null && !MarchSystem.IsOwnMarch(march)) {
                    shouldBeViewed = true;
                }

                return shouldBeViewed;
            }
        }

        public override string Name { get { return string.Empty; } }

        public override void UseConsumable(Dictionary<int, int> neededConsumables, bool useHardCurrency) {
            // Sends one speed-up event per entry, using the entry key as the consumable id;
            // PurchaseAndUse stays at its default of false.
            foreach (var item in neededConsumables) {
                EventsManager.SendEvent(new SpeedUpMarchEvent().Set(OwningBaseId, item.Key, UniqueIdPerType));
            }
        }

        public override int WodItemId {
            get { return 0; }
        }

        public override string PrimaryLabelText {
            get {
                if (IsReturning) {
                    return Systems.Get<LocalizationSystem>().Text(Systems.Get<IAffixesHolder>().Affixes.TaskPrimaryDescriptionName.Format("returningmarch"));
                } else {
                    return base.PrimaryLabelText;
                }
            }
        }

        public override string SecondaryLabelText {
            // Built from the target's X and Y, so TargetPosition must be non-null when this is
            // read.
            get { return GetSecondaryLabelText(TargetPosition.X, TargetPosition.Y); }
        }

        /// <summary>
        /// Returning marches get their own icon name, built from the same affix pattern as the label.
        /// </summary>
        public override string IconSprite {
            get {
                if (IsReturning) {
                    return Systems.Get<IAffixesHolder>().Affixes.TaskIconName.Format("returningmarch");
                } else {
                    return base.IconSprite;
                }
            }
        }

        public void DoTaskSpeedupAction() {
            var march = MarchSystem.GetMarch(UniqueIdPerType);
            if (march != null) {
                MarchSystem.MarchHelper.SpeedUpMarch(march);
            }
        }

        public void DoTaskViewAction() {
            var march = MarchSystem.GetMarch(UniqueIdPerType);
            if (march != null) {
                EventsManager.SendEvent(new OpenRallyScreenEvent().Set(new RallyScreenParameters().Set(march)));
            }
        }

        public override int CompareTo(ITask other) {
            // Tasks whose Type strings match are ordered by MarchSystem using both ids; tasks of
            // other types use the base ordering.
            if (Type.Equals(other.Type)) {
                return MarchSystem.CompareMarchesForSorting(UniqueIdPerType, other.UniqueIdPerType);
            }

            return base.CompareTo(other);
        }

        public override void OnCancel() {
        }
    }
}
