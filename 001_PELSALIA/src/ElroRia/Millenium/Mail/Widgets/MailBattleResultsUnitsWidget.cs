/*
 * Renders the units rows of a participant's battle result: units that took part, were wounded,
 * were killed and survived. Only the started, ended and wounded counts come from Stats. Survived
 * and killed are derived from those three, then every slot is spawned and the promises are
 * combined with Promise.All.
 */
namespace ElroRia.Millenium.Mail.Widgets
{
    using ElroRia.Moonshots.Shared;
    using System;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    [Serializable]
    public sealed class MailBattleResultsUnitsWidget : Widget<MailBattleResultsDetailsParameters>
    {
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent UnitsHeader;
        [SerializeField, SlotConstrain(typeof(ImageWidget))]
        private ImageSlotContent Background;
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent UnitsParticipatedHeader;
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent UnitsParticipatedAmount;
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent UnitsWoundedHeader;
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent UnitsWoundedAmount;
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent UnitsKilledHeader;
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent UnitsKilledAmount;
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent UnitsSurvivedHeader;
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent UnitsSurvivedAmount;

        protected override IPromise InitializeData()
        {
            // Fetched once and reused for all four numbers.
            LocalizationSystem system = Systems.Get<LocalizationSystem>();
            this.UnitsParticipatedAmount.Parameters.Text = system.Number(base.Model.Details.Stats.UnitsStarted, 0);
            this.UnitsWoundedAmount.Parameters.Text = system.Number(base.Model.Details.Stats.UnitsWounded, 0);
            // Survived counts wounded units as well as those left at the end, so 60 ended and 15
            // wounded gives 75.
            this.UnitsSurvivedAmount.Parameters.Text = system.Number(base.Model.Details.Stats.UnitsEnded + base.Model.Details.Stats.UnitsWounded, 0);
            // Killed is what remains of the starting units after removing ended and wounded, so
            // 100 started, 60 ended and 15 wounded gives 25.
            this.UnitsKilledAmount.Parameters.Text = system.Number(((base.Model.Details.Stats.UnitsStarted - base.Model.Details.Stats.UnitsEnded) - base.Model.Details.Stats.UnitsWounded), 0);
            this.Background.Parameters.Color = base.Model.BackgroundColor;
            // Unlike the total and traps widgets, every SpawnContentInLayout call here runs while
            // the array is built, in array order. Promise.All only combines the promises those
            // calls have already returned.
            return Promise.All(new IPromise[] { base.SpawnContentInLayout(this.UnitsHeader, this.UnitsHeader.Parameters), base.SpawnContentInLayout(this.Background, this.Background.Parameters), base.SpawnContentInLayout(this.UnitsParticipatedHeader, this.UnitsParticipatedHeader.Parameters), base.SpawnContentInLayout(this.UnitsParticipatedAmount, this.UnitsParticipatedAmount.Parameters), base.SpawnContentInLayout(this.UnitsWoundedHeader, this.UnitsWoundedHeader.Parameters), base.SpawnContentInLayout(this.UnitsWoundedAmount, this.UnitsWoundedAmount.Parameters), base.SpawnContentInLayout(this.UnitsKilledHeader, this.UnitsKilledHeader.Parameters), base.SpawnContentInLayout(this.UnitsKilledAmount, this.UnitsKilledAmount.Parameters), base.SpawnContentInLayout(this.UnitsSurvivedHeader, this.UnitsSurvivedHeader.Parameters), base.SpawnContentInLayout(this.UnitsSurvivedAmount, this.UnitsSurvivedAmount.Parameters) });
        }
    }
}
