/*
 * Renders the traps rows of a participant's battle result: how many traps the participant started
 * with, how many were destroyed and how many remained, over a background tinted with the model's
 * colour. The counts are formatted through LocalizationSystem before any slot is spawned. The
 * slots are then spawned one after another.
 */
namespace ElroRia.Millenium.Mail.Widgets
{
    using ElroRia.Moonshots.Shared;
    using System;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    [Serializable]
    public sealed class MailBattleResultsTrapsWidget : Widget<MailBattleResultsDetailsParameters>
    {
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent TrapsHeader;
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent TrapsCapacityHeader;
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent TrapsCapacityAmount;
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent TrapsDestroyedHeader;
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent TrapsDestroyedAmount;
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent TrapsRemainingHeader;
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent TrapsRemainingAmount;
        [SerializeField, SlotConstrain(typeof(ImageWidget))]
        private ImageSlotContent Background;

        protected override IPromise InitializeData()
        {
            // Fetched once and reused for all three numbers.
            LocalizationSystem system = Systems.Get<LocalizationSystem>();
            this.TrapsCapacityAmount.Parameters.Text = system.Number(base.Model.Details.Stats.TrapsStarted, 0);
            this.TrapsRemainingAmount.Parameters.Text = system.Number(base.Model.Details.Stats.TransEnded, 0);
            // The destroyed count is derived rather than read: TrapsStarted minus TransEnded, so
            // 10 started and 7 remaining shows 3 destroyed.
            this.TrapsDestroyedAmount.Parameters.Text = system.Number(base.Model.Details.Stats.TrapsStarted - base.Model.Details.Stats.TransEnded, 0);
            // The background uses the colour handed down in the model, so it matches the parent
            // summary block.
            this.Background.Parameters.Color = base.Model.BackgroundColor;
            // Each lambda holds back its spawn until Promise.Sequence reaches it. The header goes
            // in first and the background second, ahead of the three header-and-amount pairs.
            return Promise.Sequence(new Func<IPromise>[] { () => base.SpawnContentInLayout(this.TrapsHeader, this.TrapsHeader.Parameters), () => base.SpawnContentInLayout(this.Background, this.Background.Parameters), () => base.SpawnContentInLayout(this.TrapsCapacityHeader, this.TrapsCapacityHeader.Parameters), () => base.SpawnContentInLayout(this.TrapsCapacityAmount, this.TrapsCapacityAmount.Parameters), () => base.SpawnContentInLayout(this.TrapsDestroyedHeader, this.TrapsDestroyedHeader.Parameters), () => base.SpawnContentInLayout(this.TrapsDestroyedAmount, this.TrapsDestroyedAmount.Parameters), () => base.SpawnContentInLayout(this.TrapsRemainingHeader, this.TrapsRemainingHeader.Parameters), () => base.SpawnContentInLayout(this.TrapsRemainingAmount, this.TrapsRemainingAmount.Parameters) });
        }
    }
}
