/*
 * Fills one participant's summary block in a battle-result mail: the participant type, the name,
 * the might lost, and nested unit and trap panels, all taken from the Details and colours in the
 * model. InitializeData first writes every slot's parameters from the model, then queues one spawn
 * per slot and runs them in order through Promise.Sequence. The same Details object and background
 * colour are passed down to the units and traps child widgets, which compute their own figures
 * from them. The traps panel is left out when the participant started with no traps.
 */
namespace ElroRia.Millenium.Mail.Widgets
{
    using ElroRia.Moonshots.Shared;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    [Serializable]
    public sealed class MailBattleResultsTotalWidget : Widget<MailBattleResultsDetailsParameters>
    {
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent ParticipantType;
        [SerializeField, SlotConstrain(typeof(ImageWidget))]
        private ImageSlotContent ParticipantTypeBackground;
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent ParticipantName;
        [SerializeField, SlotConstrain(typeof(ImageWidget))]
        private ImageSlotContent ParticipantNameBackground;
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent MightHeader;
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent MightAmount;
        [SerializeField, SlotConstrain(typeof(ImageWidget))]
        private ImageSlotContent MightAmountBackground;
        [SerializeField, SlotConstrain(typeof(MailBattleResultsUnitsWidget))]
        private MailBattleResultsDetailsSlotContent UnitsInfo;
        [SerializeField, SlotConstrain(typeof(MailBattleResultsTrapsWidget))]
        private MailBattleResultsDetailsSlotContent TrapsInfo;
        /// <summary>
        /// Key for the text shown as the name when the details belong to the active player, in
        /// place of the leader's player name.
        /// </summary>
        [SerializeField]
        private LocalizationKey _locIdActivePlayer;

        protected override IPromise InitializeData()
        {
            this.ParticipantTypeBackground.Parameters.Color = base.Model.TypeBackgroundColor;
            // MailSystem turns the participant type into a localization key, and the label
            // resolves it; the name and might labels below get finished text instead.
            this.ParticipantType.Parameters.LocId = Systems.Get<MailSystem>().GetLocalizationKey(base.Model.Details.MainParticipantType);
            this.ParticipantNameBackground.Parameters.Color = base.Model.BackgroundColor;
            this.ParticipantName.Parameters.Text = base.Model.Details.IsActivePlayer ? Systems.Get<LocalizationSystem>().Text(this._locIdActivePlayer) : base.Model.Details.LeaderData.PlayerName;
            this.MightAmountBackground.Parameters.Color = base.Model.BackgroundColor;
            this.MightAmount.Parameters.Text = Systems.Get<LocalizationSystem>().Number(base.Model.Details.Stats.MightLost, 0);
            // Both child panels get this block's background colour and the same Details object, so
            // every part of one participant's block uses one colour.
            this.UnitsInfo.Parameters.BackgroundColor = base.Model.BackgroundColor;
            this.TrapsInfo.Parameters.BackgroundColor = base.Model.BackgroundColor;
            this.UnitsInfo.Parameters.Details = base.Model.Details;
            this.TrapsInfo.Parameters.Details = base.Model.Details;
            // The entries are factories, not promises, so nothing is spawned while the list is
            // built. Promise.Sequence calls each one in list order, so the slots appear in the
            // order they are added.
            List<Func<IPromise>> list = new List<Func<IPromise>>();
            list.Add(() => base.SpawnContentInLayout(this.ParticipantTypeBackground, this.ParticipantTypeBackground.Parameters));
            list.Add(() => base.SpawnContentInLayout(this.ParticipantType, this.ParticipantType.Parameters));
            list.Add(() => base.SpawnContentInLayout(this.ParticipantNameBackground, this.ParticipantNameBackground.Parameters));
            list.Add(() => base.SpawnContentInLayout(this.ParticipantName, this.ParticipantName.Parameters));
            list.Add(() => base.SpawnContentInLayout(this.MightHeader, this.MightHeader.Parameters));
            list.Add(() => base.SpawnContentInLayout(this.MightAmountBackground, this.MightAmountBackground.Parameters));
            list.Add(() => base.SpawnContentInLayout(this.MightAmount, this.MightAmount.Parameters));
            list.Add(() => base.SpawnContentInLayout(this.UnitsInfo, this.UnitsInfo.Parameters));
            // When TrapsStarted is zero the traps panel is never spawned and its slot stays empty,
            // even though its parameters were filled above.
            if (base.Model.Details.Stats.TrapsStarted > 0.0)
            {
                list.Add(() => base.SpawnContentInLayout(this.TrapsInfo, this.TrapsInfo.Parameters));
            }
            // The promise returned here covers every queued spawn, including the optional traps
            // panel when it was added.
            return Promise.Sequence(list, null);
        }
    }
}
