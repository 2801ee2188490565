/*
 * Displays one march as an accordion list entry: the upper text shows the owner's player name, the
 * lower text shows the summed unit count, a progress bar shows the remaining march time, and,
 * while the accordion content is shown, one troop row is listed per unit quantity of the march's
 * army. UpdateComponentsParameters fills all parameters and rebuilds the troop rows, and
 * UpdateComponentsData then pushes the progress bar and image parameters before the base entry
 * updates the rest. UpdateOnComplete is registered as the progress bar's completion callback and
 * decides which of the action button, completion image and progress bar are visible. Dispose
 * clears that callback.
 */
using Com.Elroria.Millennium.Protobuf.Commons;
using Com.Elroria.Millennium.Protobuf.Marches;
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.WorldMap;
using System.Collections.Generic;
using UnityEngine;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// This component is used for displaying march data information and should be attached to the prefab of <see cref="MarchListSlotContent"/>.<br/>
    /// This component contains the information about the owner and the unit count of the march and has the possibility to display the march state progress.
    /// </summary>
    /// <seealso cref="ListEntryAccordion"/>
    public class MarchEntryExpanding : ListEntryAccordion<MarchEntryExpandingParameters>
    {
        /// <summary>
        /// The slot in which a <see cref="TimeMultiTextProgressBar"/> will be placed. <see cref="MarchProgressBar"/> will show the
        /// state of the march and the remaining time.
        /// </summary>
        [SlotConstrain(typeof(TimeMultiTextProgressBar))] [SerializeField]
        public TimeMultiTextProgressBarSlotContent MarchProgressBar;
        
        [SlotConstrain(typeof(ImageWidget))] [SerializeField]
        public ImageSlotContent MarchProgressImage;
        
        [SerializeField]
        public LocalizationKey UnknownKey;
        
        /// <summary>
        /// Reads through Model.March without a null check, so Model.March must be set before this
        /// is used.
        /// </summary>
        protected MarchData     MarchData                 => Model.March.MarchData;

        UnitsSystem           _unitsSystem;

        protected override void Awake()
        {
            _unitsSystem             = Systems.Get<UnitsSystem>();
            
            base.Awake();
        }

        protected override IPromise InitializeData()
        {
            return Promise.All(
                base.InitializeData(),
                SpawnContentInLayout(MarchProgressBar,   MarchProgressBar.Parameters),
                SpawnContentInLayout(MarchProgressImage, MarchProgressImage.Parameters)
            );
        }

        public override void Dispose()
        {
            MarchProgressBar.Parameters.OnComplete = null;
            base.Dispose();
        }

        public override void UpdateListEntriesParameters()
        {
            // A fresh list is assigned on every call so troop rows from an earlier update never
            // accumulate.
            EntryList.Parameters.EntriesParameters = new List<object>();
            List<Quantity> units                   = null;
            // Units stays null when the accordion is collapsed or the march has no private army
            // data, which leaves the troop list empty.
            if (Model.ShowAccordionContent)
            {
                if (MarchData.PrivateData != null && MarchData.PrivateData.Army != null)
                    units = MarchData.PrivateData.Army.Units;
            }

            if (units != null)
            {
                for (int i = 0; i < units.Count; i++)
                {
                    // Each row pairs the unit name from UnitsSystem with its amount, so an army
                    // with two unit quantities yields two rows.
                    EntryList.Parameters.EntriesParameters.Add(new MarchTroopsEntryParameters().Set(_unitsSystem.GetName(units[i].WodId), units[i].Amount));
                }
            }
        }
        
        /// <summary>
        /// Sums every unit amount, e.g. 120 and 30 give 150, and returns 0 when PrivateData, Army
        /// or Units is null.
        /// </summary>
        private long GetUnitCount()
        {
            long units = 0;
            if (MarchData.PrivateData != null && MarchData.PrivateData.Army != null && MarchData.PrivateData.Army.Units != null)
            {
                for (int i = 0; i < MarchData.PrivateData.Army.Units.Count; i++)
                {
                    units += MarchData.PrivateData.Army.Units[i].Amount;
                }
            }

            return units;
        }

        protected override void UpdateComponentsParameters()
        {
            string owner = Systems.Get<WorldMapSystem>().WorldMapHelper.GetPlayerName(MarchData.PlayerId, true);
            UpperText.Parameters.LocalizedText = $"{UpperText.Parameters.LocId.Text()} {owner}";
            long units = GetUnitCount();
            // A total of 0, which includes the case of no private data, shows the UnknownKey text
            // instead of a number.
            string unitsText = units > 0 ? units.ToQuantityString() : UnknownKey.Text();
            LowerText.Parameters.LocalizedText = $"{LowerText.Parameters.LocId.Text()} {unitsText}";

            if (Model.March != null && Model.March.DurationData != null)
            {
                MarchProgressBar.Parameters.TotalTime   = Model.March.DurationData.SecondsDuration;
                // Remaining time is duration minus elapsed, e.g. 600 and 450 seconds leave 150.
                MarchProgressBar.Parameters.RemainingTime   = (Model.March.DurationData.SecondsDuration - Model.March.DurationData.SecondsSinceStart);
                // The completion callback is only registered when duration data exists.
                MarchProgressBar.Parameters.OnComplete      = UpdateOnComplete;
            }
            UpdateListEntriesParameters();
        }
        
        protected override void UpdateComponentsData()
        {
            MarchProgressBar.As<TimeMultiTextProgressBar>().UpdateData(MarchProgressBar.Parameters);
            MarchProgressImage.As<ImageWidget>().UpdateData(MarchProgressImage.Parameters);
            
            base.UpdateComponentsData();
        }

        protected override void UpdateOnComplete()
        {
            // The march counts as ended when there is no march or duration, or elapsed has reached
            // the duration, e.g. 600 of 600.
            var ended = Model.March == null || Model.March.DurationData == null || !(Model.March.DurationData.SecondsSinceStart < Model.March.DurationData.SecondsDuration);
            // A set MarchButtonAction shows the button and hides both image and bar; without it
            // the image shows once ended and the bar shows otherwise, so at most one of them is
            // visible.
            var actionButton = ActionButton.As<DefaultButtonWidget>();
            if (actionButton != null)
                actionButton.Visible = Model.MarchButtonAction != null;

            var marchProgressImage = MarchProgressImage.As<ImageWidget>();
            if (marchProgressImage != null)
                marchProgressImage.Visible = ended && Model.MarchButtonAction == null;

            var progressBar = MarchProgressBar.As<TimeMultiTextProgressBar>();
            if (progressBar != null)
                progressBar.Visible = !ended && Model.MarchButtonAction == null;
        }
        
        protected override void OnEntryClick()
        {
            // The base click handling runs before the march click action is invoked.
            base.OnEntryClick();
            
            if (Model.Action != null)
                Model.Action.Invoke(Model.March);
        }

        protected override void OnActionButton()
        {
            base.OnActionButton();
            // The march button action receives the march this entry currently holds.
            if (Model.MarchButtonAction != null)
                Model.MarchButtonAction.Invoke(Model.March);
        }
    }
}
