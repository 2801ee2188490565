/*
 * Builds the display data for a delivery report mail from the report's short data and details.
 * ResourceList holds one signed VIP entry: the amount is positive when the delivery completed and
 * negative otherwise. AdditionalResourceList holds one entry per resource known to the stats
 * system, filled from the looted resources. Both lists are built on first read and then cached.
 * Each returns null when the mail configuration lacks its content type.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Commons;
using Com.Elroria.Millennium.Protobuf.Mail;
using ElroRia.Millennium.Stats;
using ElroRia.Millenium.Mail.Config;
using ElroRia.Millenium.UI.Widgets.Shared.CostsAndBenefits.Parameters;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Mail
{
    /// <summary>
    /// Delivery report mail
    /// </summary>
    public sealed class MailDeliveryReportData : MailReportData<ReturningMarchReport>
    {
        /// <summary>
        /// Cached single-entry VIP list, built on the first read of ResourceList that passes the
        /// Unobtanium check.
        /// </summary>
        private List<object> _resources;

        /// <summary>
        /// Cached looted-resource list; it stays null while the details carry no looted resources.
        /// </summary>
        private List<object> _additionalResources;

        public MailDeliveryReportData(ReportMail mailData, Category category) : base(mailData, category)
        {
        }

        public override List<object> ResourceList
        {
            get
            {
                // The content-type check runs before the cache on every read, so a configuration
                // without Unobtanium yields null even if the list was already built.
                if (!MailSystem.HasContentType(Configuration, MailContentType.Unobtanium)) return null;

                if (_resources == null)
                {
                    _resources = new List<object>();

                    // Only a completed status keeps the amount positive; any other status negates
                    // it. For example, Amount 50 shows as 50 when completed and as -50 otherwise.
                    long delta = (ShortData.Status == ReportStatus.Status_03_Completed) ? ShortData.Amount : ShortData.Amount * -1;
                    // The display string comes from the localization system's number formatting of
                    // the signed delta, and the raw delta is passed alongside it.
                    _resources.Add(new RewardEntryParameters(StatsSystem.Vip.PossessedStat.Id, StatsSystem.Vip.Name, Systems.Get<LocalizationSystem>().Number(delta), delta, true));
                }

                return _resources;
            }
        }

        public override List<object> AdditionalResourceList
        {
            get
            {
                if (!MailSystem.HasContentType(Configuration, MailContentType.AdditionalResourceList)) return null;

                // With no looted resources nothing is cached, so the getter returns null and
                // repeats this check on every later read.
                if (_additionalResources == null && Details.LootedResources != null && Details.LootedResources.Count > 0)
                {
                    _additionalResources = new List<object>();
                    MillenniumStatsSystem statsSystem = Systems.Get<MillenniumStatsSystem>();
                    // Walks every resource in the stats system, not only the looted ones, so
                    // resources that were not looted still appear with a value of 0.
                    for (int i = 0; i < statsSystem.Resources.Count; i++)
                    {
                        AddResourceToList(statsSystem.Resources[i], _additionalResources, Details.LootedResources);
                    }
                }

                return _additionalResources;
            }
        }

        private void AddResourceToList(ElroRia.Millennium.Stats.Resources.ResourceModel model, List<object> listToAdd, List<Stat> resources)
        {            
            // Matches loot to the resource by stat id. A null resource list or no match falls back
            // to 0.
            Stat loot = (resources != null) ? resources.Find(temp => temp.StatId == model.PossessedStat.Id) : null;
            double value = (loot != null ? loot.CurrentValue : 0);
            string overrideValue;
            // MailSystem.GetRewardAmount replaces the raw value and also outputs the display
            // string that is passed to the reward entry.
            value = MailSystem.GetRewardAmount(true, value, out overrideValue);
            
            listToAdd.Add(new RewardEntryParameters(model.PossessedStat.Id, model.Name, overrideValue, value, true));
        }
    }
}
