/*
 * Base for report mails whose details are of type T. The ReportMail header supplies the id,
 * timestamp, read and saved flags, and three header lines that MailSystem formats from the header
 * with linkify disabled. It implements IMailReportData with null or false defaults, which derived
 * reports override to expose resources, items, units, hero data or equipment. GetTroopsData and
 * GetListEntry turn unit quantities into reward entries ordered by tier.
 */
using System;
using System.Collections.Generic;

using Com.Elroria.Millennium.Protobuf.Commons;
using Com.Elroria.Millennium.Protobuf.Equipment;
using Com.Elroria.Millennium.Protobuf.Mail;

using ElroRia.Millenium.Mail.Config;
using ElroRia.Millenium.UI.Widgets.Shared.CostsAndBenefits.Parameters;
using ElroRia.Millenium.Units;
using ElroRia.Millenium.Units.Metadata;

using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Mail {

    /// <summary>
    /// Mail data class for report mails.
    /// </summary>
    public abstract class MailReportData<T> : MailDataWithDetails<ReportMail, T>, IMailReportData where T : class {
        protected MailReportData(ReportMail mailData, Category category) : base(mailData, category) {
            MailId = ShortData.Id;
            // The timestamp is derived from SecondsSinceEvent, the age of the reported event.
            ApplyDate(ShortData.SecondsSinceEvent);
        }

        #region Implementation of MailData

        public override MailCategoryType ContentCategory { get { return MailCategoryType.ReportMail; } }

        public override string HeaderLine0Text { get { return Systems.Get<MailSystem>().GetTextWithFormatting(ShortData, MailContentType.HeaderLine0, PELSALIA.Millennium.TextLink.LinkifyTextType.Disabled); } }
        public override string HeaderLine1Text { get { return Systems.Get<MailSystem>().GetTextWithFormatting(ShortData, MailContentType.HeaderLine1, PELSALIA.Millennium.TextLink.LinkifyTextType.Disabled); } }
        public override string HeaderLine2Text { get { return Systems.Get<MailSystem>().GetTextWithFormatting(ShortData, MailContentType.HeaderLine2, PELSALIA.Millennium.TextLink.LinkifyTextType.Disabled); } }

        #endregion

        #region Cache

        private ReportConfig _config;
        /// <summary>
        /// Looked up from the header through MailSystem's Config.Find and cached once found.
        /// </summary>
        public ReportConfig Configuration { get { return _config ?? (_config = Systems.Get<MailSystem>().Config.Find(ShortData)); } }

        #endregion
        public override void Read() { ShortData.Read = true; }

        public override bool IsRead { get { return ShortData.Read; } }

        #region Saving

        public override bool IsSaved {
            get {
                return ShortData.Saved;
            }
        }

        public override void Save(bool isSaved) {
            this.ShortData.Saved = isSaved;
        }

        #endregion

        #region Interface Implementation

        public ReportMail Header { get { return ShortData; } }
        public virtual List<object> ResourceList { get { return null; } }
        public virtual List<object> AdditionalResourceList { get { return null; } }
        public virtual List<object> ItemsList { get { return null; } }

        public virtual bool HasHero { get { return false; } }
        public virtual List<object> UnitsList { get { return null; } }
        public virtual List<object> HeroParameters { get { return null; } }

        public virtual Equipment Equipment { get { return null; } }

        #endregion

        #region Helper methods

        /// <summary>
        /// Collects unit ids and amounts that share one tier while troops are being ordered.
        /// </summary>
        private class TempUnitSort {
            public int Tier;
            public Dictionary<int, long> Units;
        }

        /// <summary>
        /// Returns null for a null or empty list. Each unit's tier comes from its combat asset, and
        /// units are grouped per tier. Groups are sorted from highest tier to lowest and emitted
        /// group by group. Example: A at tier 1, B at tier 3 and C at tier 1 form groups 1 {A, C}
        /// and 3 {B}, emitted as B, then A and C. A WodId repeated in the input makes
        /// Dictionary.Add throw.
        /// </summary>
        protected List<object> GetTroopsData(List<Quantity> unitsList, CombatAssetSystem combatSystem) {
            if(unitsList != null && unitsList.Count > 0) {
                List<object> returnValue = new List<object>();
                List<TempUnitSort> sortArray = new List<TempUnitSort>();
                int count = unitsList.Count;

                for(int i = 0;i < count;i++) {
                    Quantity quantity = unitsList[i];
                    CombatAssetWod asset = combatSystem.GetCombatAssetWod(quantity.WodId);

                    // Each tier gets exactly one group, found by a linear search over the groups
                    // built so far.
                    TempUnitSort tempUnit = sortArray.Find(temp => (temp.Tier == asset.Tier));
                    if(tempUnit == null) {
                        tempUnit = new TempUnitSort { Tier = asset.Tier, Units = new Dictionary<int, long>() };
                        sortArray.Add(tempUnit);
                    }
                    tempUnit.Units.Add(quantity.WodId, quantity.Amount);
                }
                sortArray.Sort((TempUnitSort unit1, TempUnitSort unit2) => { return unit2.Tier.CompareTo(unit1.Tier); });

                count = sortArray.Count;
                for(int i = 0;i < count;i++) {
                    foreach(int wod in sortArray[i].Units.Keys)
                        returnValue.Add(GetListEntry(wod, combatSystem.GetLocalizedName(wod), sortArray[i].Units[wod]));
                }
                return returnValue;
            }
            return null;
        }

        /// <summary>
        /// A quantity of exactly -1 gives an entry with empty text. Any other value is formatted
        /// with ToQuantityString.
        /// </summary>
        protected static object GetListEntry(int wodId, string description, double quantity) {
            string text = (quantity == -1d) ? string.Empty : quantity.ToQuantityString();
            return new RewardEntryParameters(wodId, description, text, quantity, false);
        }


        #endregion
    }
}
