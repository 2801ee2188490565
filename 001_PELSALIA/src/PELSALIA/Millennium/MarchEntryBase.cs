using Com.Elroria.Millennium.Protobuf.Marches;
using ElroRia.Millenium.Alliance;
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// This component is used for displaying march data information and should be attached to the prefab of <see cref="MarchListSlotContent"/>.<br/>
    /// This component contains the information about the owner and target player names of the march and has the possibility to display the march state progress and unit counter.
    /// </summary>
    /// <seealso cref="ListEntry"/>
    public class MarchEntryBase : ListEntry<MarchEntryBaseParameters>
    {
        /// <summary>
        /// The slot in which a <see cref="LabelWidget"/> will be placed. <see cref="OwnerText"/> will show the player name of the owner of the army.
        /// </summary>
        [SlotConstrain(typeof(LabelWidget))] [SerializeField]
        protected LabelSlotContent OwnerText;

        /// <summary>
        /// The slot in which a <see cref="LabelWidget"/> will be placed. <see cref="TargetText"/> will show the player name of the target of the march.
        /// </summary>
        [SlotConstrain(typeof(LabelWidget))] [SerializeField]
        protected LabelSlotContent TargetText;

        /// <summary>
        /// The slot in which a <see cref="LabelWidget"/> will be placed.
        /// </summary>
        [SlotConstrain(typeof(LabelWidget))] [SerializeField]
        protected LabelSlotContent BaseText;

        /// <summary>
        /// The slot in which a <see cref="TimeMultiTextProgressBar"/> will be placed. <see cref="MarchProgressBar"/> will show the
        /// state of the march and the remaining time.
        /// </summary>
        [SlotConstrain(typeof(TimeMultiTextProgressBar))] [SerializeField]
        public TimeMultiTextProgressBarSlotContent MarchProgressBar;

        /// <summary>
        /// The slot in which a <see cref="MultiTextProgressBar"/> will be placed. <see cref="CapacityProgressBar"/> will show the
        /// number of units inside the march and the march capacity.
        /// </summary>
        [SlotConstrain(typeof(MultiTextProgressBar))] [SerializeField]
        public MultiTextProgressBarSlotContent CapacityProgressBar;
        
        [SlotConstrain(typeof(ExpandingButton))] [SerializeField] 
        protected ExpandingButtonSlotContent Button;

        [SerializeField]
        private LocalizationKey _marchOwner;
        
        [SerializeField]
        private LocalizationKey _marchTarget;
        
        [SerializeField]
        private LocalizationKey _marchBase;

        protected LocalizationSystem           LocalizationSystem;
        protected AllianceSystem               AllianceSystem;
        protected MarchSystem                  MarchSystem;
        
        protected override void Awake()
        {
            LocalizationSystem = Systems.Get<LocalizationSystem>();
            AllianceSystem     = Systems.Get<AllianceSystem>();
            MarchSystem        = Systems.Get<MarchSystem>();
            
            base.Awake();
        }
        
        protected override IPromise InitializeData()
        {
            // The button only forwards the click; the entry decides what happens through
            // Model.Action.
            Button.Parameters.Action = OnEntryClick;
            // Parameters must be filled before the spawn calls below, because each slot is spawned
            // with the values they hold at that moment.
            UpdateComponentsParameters();

            return Promise.All(
                base.InitializeData(),
                SpawnContentInLayout(OwnerText,            OwnerText.Parameters),
                SpawnContentInLayout(TargetText,           TargetText.Parameters),
                SpawnContentInLayout(BaseText,             BaseText.Parameters),
                SpawnContentInLayout(MarchProgressBar,     MarchProgressBar.Parameters),
                SpawnContentInLayout(CapacityProgressBar,  CapacityProgressBar.Parameters),
                SpawnContentInLayout(Button,               Button.Parameters)
            );
        }

        protected override void AddListeners()
        {
            // Only entries marked SelfUpdate listen for march changes; other entries rely on their
            // owning list to rebuild them.
            if (Model.SelfUpdate)
                Listeners().Add<MarchesUpdatedEvent>(OnMarchesUpdatedEvent);
        }

        protected override void RemoveListeners()
        {
            Listeners().RemoveAll();
        }

        private void OnMarchesUpdatedEvent(MarchesUpdatedEvent eventData)
        {
            var marchId = Model.March.MarchData.Id;
            // A removed march is left as it is here, since removing the entry itself is up to the
            // owning list.
            var removedIndex = eventData.RemovedMarches.FindIndex(removedMarch => removedMarch.MarchId == marchId);
            if (removedIndex != -1)
            {
                // The march has been removed
                return;
            }

            var updatedIndex = eventData.UpdatedMarches.FindIndex(updatedMarch => updatedMarch.March.MarchData.Id == marchId);
            if (updatedIndex == -1)
            {
                // The march has not been updated, return
                return;
            }
            // The march has been updated, will show new information
            Model.March = eventData.UpdatedMarches[updatedIndex].March;
            OnDataChanged();
        }
        
        public override void Dispose()
        {
            // Clearing Model before base disposal means any late callback that reaches Model after
            // this point finds null.
            Model = null;
            base.Dispose();
        }

        protected override IPromise OnDataChanged()
        {
            // Parameters are recomputed first so the widgets receive the current march values in
            // the next step.
            UpdateComponentsParameters();
            UpdateComponentsData();
            return base.OnDataChanged();
        }
        
        private void UpdateCapacityProgressBarParameters()
        {
            var unitCounter    = MarchSystem.MarchHelper.GetMarchUnitCount(Model.March);
            var marchCapacity  = MarchSystem.MarchHelper.GetMarchCapacity(Model.March);
            // Texts index 1 is not written here, so the bar prefab needs at least three text
            // entries, with 0 and 2 holding count and capacity.
            CapacityProgressBar.Parameters.Texts[0].Text = unitCounter.ToString();
            CapacityProgressBar.Parameters.Texts[2].Text = marchCapacity.ToString();
            // Fill ratio of units to capacity, for example 150 units in a 600 capacity march gives
            // 0.25. A capacity of zero gives infinity or NaN instead of a number in range.
            CapacityProgressBar.Parameters.Value         = (float)unitCounter / (float)marchCapacity;
        }

        private void UpdateComponentsParameters()
        {
            OwnerText.Parameters.Text  = _marchOwner.Text() + " " + Systems.Get<WorldMapSystem>().WorldMapHelper.GetPlayerName(Model.March.MarchData.PlayerId, true);
            TargetText.Parameters.Text = LocalizationSystem.Text(_marchTarget, Systems.Get<WorldMapSystem>().WorldMapHelper.GetPlayerName(Model.March.TargetPlayerId, true));
            // The base label is always cleared; _marchBase is not used to fill it.
            BaseText.Parameters.Text   = string.Empty;

            // Without duration data the bar keeps its previous times, while the status text below
            // is still refreshed.
            if (Model.March.DurationData != null)
            {
                MarchProgressBar.Parameters.TotalTime     = Model.March.DurationData.SecondsDuration;
                // Remaining time is duration minus elapsed, for example 300 s total and 120 s
                // since start leaves 180 s.
                MarchProgressBar.Parameters.RemainingTime = (Model.March.DurationData.SecondsDuration - Model.March.DurationData.SecondsSinceStart);
            }
            MarchProgressBar.Parameters.Texts[0].LocId = MarchSystem.MarchLocalizationHelper.GetMarchProgressStatus(Model.March);
            
            UpdateCapacityProgressBarParameters();
        }

        private void UpdateComponentsData()
        {
            OwnerText.As<LabelWidget>().UpdateData(OwnerText.Parameters);
            TargetText.As<LabelWidget>().UpdateData(TargetText.Parameters);
            BaseText.As<LabelWidget>().UpdateData(BaseText.Parameters);
            MarchProgressBar.As<TimeMultiTextProgressBar>().UpdateData(MarchProgressBar.Parameters);
            CapacityProgressBar.As<MultiTextProgressBar>().UpdateData(CapacityProgressBar.Parameters);
        }

        private void OnEntryClick()
        {
            if (Model.Action != null)
                Model.Action.Invoke(Model.March);
        }
    }
}
