/*
 * Wraps one active manufacturing record so the shared task UI can display it and act on it. Every
 * player action (skipping time with consumables, skipping with hard currency, opening the speed-up
 * screen, asking the alliance for help, cancelling) is sent as an event through EventsManager
 * rather than applied here. The record's TaskId is the key carried by each of those requests. The
 * display name is looked up through the CraftingSystem fetched once in the constructor.
 */
using System.Collections.Generic;
using PELSALIA.Millennium.Crafting.Events;
using ElroRia.Millenium.Alliance;
using ElroRia.Millenium.Consumables.Widgets.UseScreens;
using ElroRia.Millenium.Scripts.Tasks.Data;
using ElroRia.Millenium.Tasks;
using ElroRia.Millenium.Tasks.Data;
using Com.Elroria.Millennium.Protobuf.Equipment;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Crafting.Data
{
    public sealed class CraftingTask : Task, IAllianceHelpEligibleTask, ISpeedUpEligibleTask, IHardCurrencySkippableTask
    {
        private ManufacturingTask _activeTaskData;
        private CraftingSystem _craftingSystem;

        /// <summary>
        /// The base task is timed from the record's TaskDuration, and help eligibility is fixed at
        /// construction because its setter is private.
        /// </summary>
        public CraftingTask(ManufacturingTask activeTaskData, bool canRequestHelp) : base(activeTaskData.TaskDuration)
        {
            _activeTaskData = activeTaskData;
            _craftingSystem = Systems.Get<CraftingSystem>();
            IsRequestHelpAllowed = canRequestHelp;
        }

        public bool CanRequestHelp => this.CanHelpBeRequested();
        public bool HasRequestedHelp { get; set; }
        public bool IsRequestHelpAllowed { get; private set; }

        public override long UniqueIdPerType => _activeTaskData.TaskId;

        public override string Type => "CRAFTING";

        /// <summary>
        /// The useHardCurrency argument goes to PurchaseAndUse while UseHardCurrency stays false,
        /// so the receiver can tell this consumable skip apart from HardCurrencySkip.
        /// </summary>
        public override void UseConsumable(Dictionary<int, int> neededConsumables, bool useHardCurrency)
        {
            EventsManager.SendEvent(new CraftingTimeSkipRequestEvent
            {
                TaskId = _activeTaskData.TaskId,
                Consumables = neededConsumables,
                PurchaseAndUse = useHardCurrency,
                UseHardCurrency = false,
            });
        }

        /// <summary>
        /// Sends no consumable map and sets only UseHardCurrency, the opposite flag pattern to
        /// UseConsumable.
        /// </summary>
        public void HardCurrencySkip()
        {
            EventsManager.SendEvent(new CraftingTimeSkipRequestEvent
            {
                TaskId = _activeTaskData.TaskId,
                Consumables = null,
                PurchaseAndUse = false,
                UseHardCurrency = true
            });
        }

        public override int WodItemId => _activeTaskData.EquipmentLevelWodId;

        public override string Name => _craftingSystem.GetEquipmentNameByLevelAndQuality(_activeTaskData.EquipmentLevelWodId, _activeTaskData.Quality);

        public override string SecondaryLabelText => GetSecondaryLabelText(Name);

        /// <summary>
        /// Passes this task into the screen parameters so the time-skip screen can later call
        /// UseConsumable or HardCurrencySkip on it.
        /// </summary>
        public void DoTaskSpeedupAction()
        {
            EventsManager.SendEvent(
                new OpenScreen().Set(
                    Systems.Get<MillenniumTaskSystem>().TimeSkipScreen.AssetName,
                    new ConsumableUseTimeSkipScreenParameters().Set(this),
                    -1
                )
            );
        }

        public void DoTaskHelpAction()
        {
            EventsManager.SendEvent(new SeekForAllianceHelpEvent().Set(Systems.Get<AllianceSystem>().AllianceId, _activeTaskData.TaskId));
        }

        /// <summary>
        /// UniqueIdPerType returns the record's TaskId, so the cancel request uses the same key as
        /// the other requests.
        /// </summary>
        public override void OnCancel()
        {
            EventsManager.SendEvent(new CraftingCancelTaskRequestEvent().Set(UniqueIdPerType));
        }
    }
}
