/*
 * Task for building work in a slot, plugged into the task system's help, speed-up, skip and
 * hero-XP interfaces. Building data is resolved lazily from the slot id: the Building getter loads
 * the level entry and its characteristic, which Name, SecondaryLabelText and SecondsDuration then
 * read. Skips, cancels, help requests and the speed-up screen are all sent as events rather than
 * applied here.
 */
using Com.Elroria.Millennium.Protobuf;
using PELSALIA.Millennium;
using ElroRia.Millenium.Alliance;
using ElroRia.Millenium.Balancing;
using ElroRia.Millenium.Buildings;
using ElroRia.Millenium.Consumables.Widgets.UseScreens;
using ElroRia.Millenium.Scripts.Tasks.Data;
using ElroRia.Millenium.Tasks;
using ElroRia.Millenium.Tasks.Data;
using ElroRia.Millenium.Tasks.Events;
using ElroRia.Moonshots.Millenium.Buildings;
using ElroRia.Moonshots.Millenium.Buildings.Events;
using ElroRia.Moonshots.Millenium.Buildings.Metadata;
using ElroRia.Moonshots.Shared;
using System.Collections.Generic;

namespace ElroRia.Moonshots.Millenium.Buildings.Data
{
    public sealed class BuildingTask : ElroRia.Millenium.Tasks.Data.Task, IBuildingTask, IAllianceHelpEligibleTask, ISpeedUpEligibleTask,
        IHardCurrencySkippableTask, IFreeSkippableTask, IHeroXpGrantedTask, IPlayerStatsChangedTask
    {
        private long _id;
        private int _wodSlotId;
        private BuildingCharacteristicWod _buildingCharacteristic;
        private IBuildingWod _building;
        private int _secondsDuration;

        /// <summary>
        /// id becomes UniqueIdPerType. canRequestHelpAllowance only sets IsRequestHelpAllowed;
        /// CanRequestHelp is decided by the CanHelpBeRequested extension.
        /// </summary>
        public BuildingTask(long id, int wodSlotId, TaskDuration taskDuration, bool canRequestHelpAllowance = true) : base(taskDuration)
        {
            _id = id;
            _wodSlotId = wodSlotId;
            IsRequestHelpAllowed = canRequestHelpAllowance;
        }

        private static BuildingSystem BuildingSystem => Systems.Get<BuildingSystem>();
        private static LocalizationSystem LocSystem => Systems.Get<LocalizationSystem>();
        private static MillenniumBalancingSystem MetaData => Systems.Get<MillenniumBalancingSystem>();
        private static MillenniumTaskSystem TaskSystem => Systems.Get<MillenniumTaskSystem>();
        private static AllianceSystem AllianceSystem => Systems.Get<AllianceSystem>();

        public bool CanRequestHelp => this.CanHelpBeRequested();
        public bool HasRequestedHelp { get; set; }
        public bool IsRequestHelpAllowed { get; private set; }
        public override int SecondsDuration
        {
            get
            {
                // Zero or negative means not yet known, so the time is fetched from BuildingSystem
                // via Building.Id. If that also returns 0, it is fetched again on every read.
                if (_secondsDuration <= 0)
                {
                    _secondsDuration = BuildingSystem.GetConstructionTimeSeconds(Building.Id);
                }
                return _secondsDuration;
            }
            protected set => _secondsDuration = value;
        }

        public override long UniqueIdPerType => _id;
        public override string Type => "BUILDING";
        /// <summary>
        /// Looked up from the slot on every read, so it follows whatever building the slot
        /// currently holds.
        /// </summary>
        public override int WodItemId => BuildingSystem.GetBuildingId(_wodSlotId);
        public int WodSlotId => _wodSlotId;
        public int FreeSkipAtSecondsLeft => TaskSystem.FreeSkipTimeInSeconds;
        /// <summary>
        /// The Building != null check runs the lazy loader first, which fills
        /// _buildingCharacteristic before its Name is formatted.
        /// </summary>
        public override string Name => Building != null ? LocSystem.Text(Systems.Get<IAffixesHolder>().Affixes.Name.Format(_buildingCharacteristic.Name)) : string.Empty;

        public override void UseConsumable(Dictionary<int, int> neededConsumables, bool buyAndUse)
        {
            EventsManager.SendEvent(new ConstructionTimeSkipEvent().Set(UniqueIdPerType, _wodSlotId, neededConsumables, false, buyAndUse));
        }

        public override void OnCancel()
        {
            // The cancel event is always sent; the active screen is also closed only when the
            // building's level is 1.
            EventsManager.SendEvent(new ConstructionCancelEvent().Set(this));

            if (Building != null && Building.Level == 1)
            {
                EventsManager.SendEvent(new CloseActiveScreen());
            }
        }

        /// <summary>
        /// Example: 120 seconds left with a free-skip threshold of 300 is free; 301 left is not.
        /// </summary>
        public bool IsFreeToSkip => SecondsLeft <= FreeSkipAtSecondsLeft;

        public void HardCurrencySkip()
        {
            // Sends no consumables and buyAndUse false; the hard-currency flag alone tells the
            // receiver how the skip is paid.
            EventsManager.SendEvent(new ConstructionTimeSkipEvent().Set(UniqueIdPerType, _wodSlotId, null, true, false));
        }

        /// <summary>
        /// Arguments evaluate left to right, so Name triggers the Building loader before
        /// _building.Level is read from the field.
        /// </summary>
        public override string SecondaryLabelText => GetSecondaryLabelText(Name, _building.Level);
        public IBuildingWod Building
        {
            get
            {
                if (_building == null)
                {
                    // The lookup goes from slot to building id to level entry in the config. The
                    // characteristic is looked up only when a level entry was found, and a null
                    // result is retried on the next read.
                    var buildingData = BuildingSystem.GetBuilding_System(_wodSlotId);
                    var metaBuildings = Systems.Get<MillenniumBuildingSystem>().Config;
                    _building = GameConfig.GetItem(metaBuildings.BuildingLevels, buildingData.BuildingId);
                    if(_building != null)
                        _buildingCharacteristic = GameConfig.GetItem(metaBuildings.BuildingCharacteristics, _building.CharacteristicId);
                }
                return _building;
            }
        }

        public void DoTaskSpeedupAction()
        {
            EventsManager.SendEvent(new OpenScreen().Set(TaskSystem.TimeSkipScreen.AssetName, new ConsumableUseTimeSkipScreenParameters().Set(this)));
        }
        public void DoTaskHelpAction()
        {
            EventsManager.SendEvent(new SeekForAllianceHelpEvent().Set(AllianceSystem.AllianceId, UniqueIdPerType));
        }
        /// <summary>
        /// Returns 0 when no hero system is registered or when the building's rewards hold no entry
        /// with the hero XP id; otherwise it returns that reward's quantity.
        /// </summary>
        public double XpGranted
        {
            get
            {
                var heroSystem = Systems.Get<ElroRia.Millenium.Hero.HeroSystem>();
                if(heroSystem == null)
                    return 0f;

                var buildingRewards = BuildingSystem.GetBuildingRewards(WodItemId);
                var heroXpReward = buildingRewards.Find(temp => temp.Id == heroSystem.Helper.HeroExpId);
                return heroXpReward?.Quantity ?? 0f;
            }
        }
    }
}
