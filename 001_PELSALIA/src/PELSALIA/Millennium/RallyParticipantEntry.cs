/*
 * List row for one rally participant: owner name, total donated units, a progress bar or a
 * completion image, and an expandable list of unit types. Its parameters carry either a March or a
 * bare MarchData, and the MarchData property resolves which one to use. Initialization fills every
 * slot's parameters and then spawns them. A data change refills the parameters and pushes them
 * into the already spawned widgets. Clicking the row toggles ShowUnits, rebuilds the unit list,
 * swaps the expand icon and then calls the model's action.
 */
using System;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Commons;
using Com.Elroria.Millennium.Protobuf.Marches;
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class RallyParticipantEntry : ListEntry<RallyParticipantEntryParameters>
    {
        [SlotConstrain(typeof(ImageWidget))]
        [SerializeField] public ImageSlotContent RallyExpandImage;
        
        [SlotConstrain(typeof(LabelWidget))]
        [SerializeField] protected LabelSlotContent OwnerText;
        
        [SlotConstrain(typeof(LabelWidget))]
        [SerializeField] protected LabelSlotContent UnitsText;

        [SlotConstrain(typeof(TimeMultiTextProgressBar))]
        [SerializeField] public TimeMultiTextProgressBarSlotContent RallyProgressBar;
        
        [SlotConstrain(typeof(ImageWidget))]
        [SerializeField] public ImageSlotContent RallyProgressImage;

        [SlotConstrain(typeof(ExpandingButton))]
        [SerializeField] protected ExpandingButtonSlotContent Button;

        [SlotConstrain(typeof(EntryList))]
        [SerializeField] protected EntryListSlotContent EntryList;
        
        [SerializeField] private LocalizationKey _rallyOwner;
        [SerializeField] private LocalizationKey _troopsDonated;

        [SerializeField] private Sprite _expandImage;
        [SerializeField] private Sprite _collapseImage;
        
        private UnitsSystem _unitsSystem;

        /// <summary>
        /// Prefers the bare MarchData and falls back to the March's own data. RallyScreen creates
        /// entries with one or the other set.
        /// </summary>
        protected MarchData MarchData
        {
            get { return Model.MarchData ?? Model.March.MarchData; }
        }

        protected override void Awake()
        {
            _unitsSystem = Systems.Get<UnitsSystem>();
            base.Awake();
        }

        protected override IPromise InitializeData()
        {
            // The click action and all slot parameters are set before spawning, because
            // SpawnContentInLayout reads these parameter objects.
            Button.Parameters.Action = OnEntryClick;

            UpdateComponentsParameters();

            return Promise.All(
                    base.InitializeData(),
                    SpawnContentInLayout(RallyExpandImage, RallyExpandImage.Parameters),
                    SpawnContentInLayout(OwnerText, OwnerText.Parameters),
                    SpawnContentInLayout(UnitsText, UnitsText.Parameters),
                    SpawnContentInLayout(RallyProgressBar, RallyProgressBar.Parameters),
                    SpawnContentInLayout(RallyProgressImage, RallyProgressImage.Parameters),
                    SpawnContentInLayout(EntryList, EntryList.Parameters),
                    SpawnContentInLayout(Button, Button.Parameters));
        }

        protected override void AddListeners()
        {
            Listeners().Add<MarchesUpdatedEvent>(OnMarchesUpdatedEvent);
        }

        protected override void RemoveListeners()
        {
            // Clears every listener registered for this widget, including the march update
            // handler.
            Listeners().RemoveAll();
        }

        /// <summary>
        /// Runs after the slots have been spawned, so the As lookups can reach the widgets to set
        /// the starting icon and the progress bar or image visibility.
        /// </summary>
        public override void OnInitialized()
        {
            base.OnInitialized();
            UpdateExpandImage();
            UpdateOnComplete();
        }
        
        private void OnMarchesUpdatedEvent(MarchesUpdatedEvent eventData)
        {
        }

        public override void Dispose()
        {
            Model = null;
            // Removes the progress bar's completion callback so its parameters no longer point
            // back at this entry.
            RallyProgressBar.Parameters.OnComplete = null;
            base.Dispose();
        }

        /// <summary>
        /// Parameters are recomputed first, then handed to each spawned widget.
        /// </summary>
        protected override IPromise OnDataChanged()
        {
            UpdateComponentsParameters();
            UpdateComponentsData();

            return base.OnDataChanged();
        }

        /// <summary>
        /// The unit list is replaced on every call, so a collapsed row or a march without army data
        /// ends up with an empty list. Each unit quantity becomes one row holding the unit's name
        /// and amount.
        /// </summary>
        private void UpdateUnits()
        {
            EntryList.Parameters.EntriesParameters = new List<object>();
            List<Quantity> quantities = null;
            if (Model.ShowUnits && MarchData.PrivateData != null && MarchData.PrivateData.Army != null)
            {
                quantities = MarchData.PrivateData.Army.Units;
            }

            if (quantities == null)
            {
               return;
            }
            for (int i = 0; i < quantities.Count; i++)
            {
                Quantity quantity = quantities[i];
                EntryList.Parameters.EntriesParameters.Add(new MarchTroopsEntryParameters().Set(_unitsSystem.GetName(quantity.WodId), quantity.Amount));
            }
        }

        /// <summary>
        /// Adds up the amounts of all units in the private army data, for example 120 + 30 = 150.
        /// The result is 0 when there is no private data, army or unit list.
        /// </summary>
        private long GetUnitCount()
        {
            long unitCount = 0;
            if (MarchData.PrivateData != null && MarchData.PrivateData.Army != null && MarchData.PrivateData.Army.Units != null)
            {
                for (int t = 0; t < MarchData.PrivateData.Army.Units.Count; t++)
                {
                    unitCount += MarchData.PrivateData.Army.Units[t].Amount;
                }
            }

            return unitCount;
        }

        private void UpdateExpandImage()
        {
            // An expanded row shows the collapse sprite and a collapsed row shows the expand
            // sprite. The widget receives the sprite's name, not the sprite itself.
            RallyExpandImage.As<ImageWidget>().SetSprite(Model.ShowUnits ? _collapseImage.name : _expandImage.name);
        }
        
        private void ToggleUnits()
        {
            Model.ShowUnits = !Model.ShowUnits;
            UpdateUnits();
            UpdateExpandImage();
            // Only the unit list widget is refreshed. The other slots are left unchanged by a
            // toggle.
            EntryList.As<EntryList>().UpdateData(EntryList.Parameters);
        }

        private void UpdateComponentsParameters()
        {
            OwnerText.Parameters.Text = _rallyOwner.Text() + " " + Systems.Get<WorldMapSystem>().WorldMapHelper.GetPlayerName(MarchData.PlayerId, true);
            UnitsText.Parameters.Text = _troopsDonated.Text(GetUnitCount().ToQuantityString());

            // Progress values are set only when the March carries duration data. Remaining time is
            // duration minus elapsed, for example 600 − 450 = 150 seconds. When the bar completes,
            // it calls back to swap it for the completion image.
            if (Model.March != null && Model.March.DurationData != null)
            {
                RallyProgressBar.Parameters.TotalTime = Model.March.DurationData.SecondsDuration;
                RallyProgressBar.Parameters.RemainingTime = Model.March.DurationData.SecondsDuration - Model.March.DurationData.SecondsSinceStart;
                RallyProgressBar.Parameters.OnComplete = UpdateOnComplete;
            }

            UpdateUnits();
        }

        private void UpdateComponentsData()
        {
            OwnerText.As<LabelWidget>().UpdateData(OwnerText.Parameters);
            UnitsText.As<LabelWidget>().UpdateData(UnitsText.Parameters);
            RallyProgressBar.As<TimeMultiTextProgressBar>().UpdateData(RallyProgressBar.Parameters);
            RallyExpandImage.As<ImageWidget>().UpdateData(RallyExpandImage.Parameters);
            RallyProgressImage.As<ImageWidget>().UpdateData(RallyProgressImage.Parameters);
            EntryList.As<EntryList>().UpdateData(EntryList.Parameters);
        }

        private void UpdateOnComplete()
        {
            // The march counts as complete when there is no March, no duration data, or elapsed ≥
            // duration. An entry built from bare MarchData has no March and therefore always shows
            // the completion image.
            bool isMarchComplete = Model.March == null || Model.March.DurationData == null || !(Model.March.DurationData.SecondsSinceStart < Model.March.DurationData.SecondsDuration);
            ImageWidget image = RallyProgressImage.As<ImageWidget>();
            // Each widget is changed only if As returns one.
            if (image != null)
            {
                image.Visible = isMarchComplete;
            }

            TimeMultiTextProgressBar progressBar = RallyProgressBar.As<TimeMultiTextProgressBar>();
            if (progressBar != null)
            {
                progressBar.Visible = !isMarchComplete;
            }
        }

        private void OnEntryClick()
        {
            // The row is toggled first, then the callback receives the resolved MarchData.
            ToggleUnits();

            if (Model.Action != null)
            {
                Model.Action(MarchData);
            }
        }
    }
}
