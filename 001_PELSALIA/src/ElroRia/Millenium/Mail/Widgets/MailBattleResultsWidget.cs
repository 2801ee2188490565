/*
 * Builds the body of a battle-report mail: a header, a summary block for each side, a leaders
 * section for each side, and a button that opens the detailed battle screen. InitializeData casts
 * the mail data to a battle report, hands each side's details to both its summary slot and its
 * leader slot, and spawns all slots together. The report is kept in a field so that the button
 * handler, which runs later, can pass it to the details screen.
 */
namespace ElroRia.Millenium.Mail.Widgets
{
    using ElroRia.Millenium.Mail;
    using ElroRia.Millenium.Mail.Parameters;
    using ElroRia.Moonshots.Shared;
    using System;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    [Serializable]
    public sealed class MailBattleResultsWidget : Widget<MailDataParameters>
    {
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent Header;
        [SerializeField, SlotConstrain(typeof(MailBattleResultsTotalWidget))]
        private MailBattleResultsDetailsSlotContent ActivePlayerTotal;
        [SerializeField, SlotConstrain(typeof(MailBattleResultsTotalWidget))]
        private MailBattleResultsDetailsSlotContent NonActivePlayerTotal;
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent HeaderLeaders;
        [SerializeField, SlotConstrain(typeof(MailBattleResultsLeaderWidget))]
        private MailBattleResultsDetailsSlotContent ActivePlayerLeader;
        [SerializeField, SlotConstrain(typeof(MailBattleResultsLeaderWidget))]
        private MailBattleResultsDetailsSlotContent NonActivePlayerLeader;
        [SerializeField, SlotConstrain(typeof(DefaultButtonWidget))]
        private DefaultButtonSlotContent BattleDetailsAction;
        [SerializeField]
        private AssetReference _battleDetailsScreen;
        /// <summary>
        /// Set by InitializeData and read by OnBattleDetails, so the button handler depends on
        /// initialization having run first.
        /// </summary>
        private MailBattleReportData _currentModel;

        protected override IPromise InitializeData()
        {
            // The explicit cast throws InvalidCastException when the mail data is of another type,
            // so this widget must be used only for battle-report mails.
            this._currentModel = (MailBattleReportData) base.Model.MailData;
            // Each side's details object goes to two slots, its summary block here and its leader
            // block below, and both slots read the same object.
            this.ActivePlayerTotal.Parameters.Details = this._currentModel.ActivePlayerDetails;
            this.NonActivePlayerTotal.Parameters.Details = this._currentModel.NonActivePlayerDetails;
            // The handler is bound to this instance, so the button opens the screen with this
            // widget's stored report.
            this.BattleDetailsAction.Parameters.Action = new Action(this.OnBattleDetails);
            this.ActivePlayerLeader.Parameters.Details = this._currentModel.ActivePlayerDetails;
            this.NonActivePlayerLeader.Parameters.Details = this._currentModel.NonActivePlayerDetails;
            return Promise.All(new IPromise[] { base.SpawnContentInLayout(this.Header, this.Header.Parameters), base.SpawnContentInLayout(this.ActivePlayerTotal, this.ActivePlayerTotal.Parameters), base.SpawnContentInLayout(this.NonActivePlayerTotal, this.NonActivePlayerTotal.Parameters), base.SpawnContentInLayout(this.HeaderLeaders, this.HeaderLeaders.Parameters), base.SpawnContentInLayout(this.ActivePlayerLeader, this.ActivePlayerLeader.Parameters), base.SpawnContentInLayout(this.NonActivePlayerLeader, this.NonActivePlayerLeader.Parameters), base.SpawnContentInLayout(this.BattleDetailsAction, this.BattleDetailsAction.Parameters) });
        }

        private void OnBattleDetails()
        {
            // The details screen receives the whole stored report, not only the two sides'
            // details.
            MailBattleDetailsScreenParameters screenParameters = new MailBattleDetailsScreenParameters {
                Report = this._currentModel
            };
            // The screen is opened by sending an event that names it by the asset name of the
            // serialized reference and carries the report parameters.
            EventsManager.SendEvent<OpenScreen>(new OpenScreen().Set(this._battleDetailsScreen.AssetName, screenParameters, -1));
        }
    }
}
