/*
 * Builds the current player's view of a battle report and its loot lists for the mail UI.
 * UpdateDetails stores the received BattleUpdateNotice and builds one details view per side. It
 * then decides which view is the player's and which is the opponent's. ResourceList and ItemsList
 * read the active side's loot and build their reward entries once, then reuse them. UpdateDetails
 * has to run before either list is read, because both lists dereference ActivePlayerDetails.
 */
using System;
using System.Collections.Generic;

using Com.Elroria.Millennium.Protobuf.Mail;
using Com.Elroria.Millennium.Protobuf.Military;

using PELSALIA.Millennium;

using ElroRia.Millenium.Mail.Config;
using ElroRia.Millennium.Stats.Resources;
using ElroRia.Millenium.UI.Widgets.Shared.CostsAndBenefits.Parameters;

using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Mail {

    public sealed class MailBattleReportData : MailReportData<BattleUpdateNotice> {
        public MailBattleReportData(Com.Elroria.Millennium.Protobuf.Mail.ReportMail mailData, Category category) : base(mailData, category) {

        }

        #region Details

        public MailReportBattleDetailsData ActivePlayerDetails { get; private set; }
        public MailReportBattleDetailsData NonActivePlayerDetails { get; private set; }

        /// <summary>
        /// Both views are built from the same Details and the logged-in player's id, and each view
        /// works out IsActivePlayer itself. If the attacker view is not the player's, the defender
        /// view becomes active. So when neither side matches the player, the defender still ends up
        /// as the active view.
        /// </summary>
        public override void UpdateDetails(BattleUpdateNotice reportDetails) {
            base.UpdateDetails(reportDetails);

            long playerId = Systems.Get<PELSALIA.Millennium.AccountSystem>().PlayerId;

            MailReportBattleDetailsData attacker = new MailReportBattleDetailsData(Details, Configuration, playerId, ParticipantType.ATTACKER);
            MailReportBattleDetailsData defender = new MailReportBattleDetailsData(Details, Configuration, playerId, ParticipantType.DEFENDER);
            ActivePlayerDetails = attacker.IsActivePlayer ? attacker : defender;
            NonActivePlayerDetails = attacker.IsActivePlayer ? defender : attacker;
            // In a PVE report the IsPVE flag goes on the leader data of whichever view ended up
            // non-active.
            if(ShortData.Type == ReportType.PVE) {
                NonActivePlayerDetails.LeaderData.IsPVE = true;
            }
        }

        #endregion

        #region Cache
        List<object> _resources;
        /// <summary>
        /// A null ResourceLoot returns null and is not cached, so it is checked again on every
        /// read. Otherwise the list is built once. The Vip stat comes first when the configuration
        /// has the Unobtanium content type. Then each StatsSystem resource follows in order when
        /// the configuration has the ResourceList content type.
        /// </summary>
        public override List<object> ResourceList {
            get {
                if(ActivePlayerDetails.ResourceLoot == null)
                    return null;

                if(_resources == null) {
                    _resources = new List<object>();
                    if(MailSystem.HasContentType(Configuration, MailContentType.Unobtanium)) {
                        AddResourceToList(StatsSystem.Vip, _resources, ActivePlayerDetails.ResourceLoot);
                    }

                    if(MailSystem.HasContentType(Configuration, MailContentType.ResourceList)) {
                        for(int i = 0;i < StatsSystem.Resources.Count;i++) {
                            AddResourceToList(StatsSystem.Resources[i], _resources, ActivePlayerDetails.ResourceLoot);
                        }
                    }
                }
                return _resources;
            }
        }

        /// <summary>
        /// A resource missing from the loot dictionary still gets an entry, with value 0.
        /// GetRewardAmount receives whether the active side attacked and the raw value. It returns
        /// the value to store and writes the display text to amount.
        /// </summary>
        private void AddResourceToList(ResourceModel model, List<object> listToAdd, Dictionary<int, double> resourcesInReport) {
            double value = resourcesInReport.ContainsKey(model.PossessedStat.Id) ? resourcesInReport[model.PossessedStat.Id] : 0;
            string amount;
            value = MailSystem.GetRewardAmount(ActivePlayerDetails.IsAttacker, value, out amount);
            listToAdd.Add(new RewardEntryParameters(model.PossessedStat.Id, model.Name, amount, value, true));
        }


        private List<object> _items;
        /// <summary>
        /// Returns null for missing or empty ItemsLoot. Otherwise it builds one entry per item id
        /// once, with the amount formatted by LocalizationSystem.Number.
        /// </summary>
        public override List<object> ItemsList {
            get {
                if(ActivePlayerDetails.ItemsLoot == null || ActivePlayerDetails.ItemsLoot.Count == 0)
                    return null;

                if(_items == null) {
                    _items = new List<object>();
                    LocalizationSystem Localization = Systems.Get<LocalizationSystem>();
                    foreach(int wod in ActivePlayerDetails.ItemsLoot.Keys) {
                        string text = Localization.Number(ActivePlayerDetails.ItemsLoot[wod], 0);
                        _items.Add(new OneTimeRewardEntryParameters().Set(wod, ActivePlayerDetails.ItemsLoot[wod], text));
                    }
                }
                return _items;
            }
        }

        #endregion
    }
}
