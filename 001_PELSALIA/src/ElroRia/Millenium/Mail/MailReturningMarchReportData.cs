/*
 * Builds the resource list for a returning march report mail from the looted resources in its
 * details. The list is built on first read and cached. Depending on the configured content types
 * it holds the VIP entry first, then one entry per resource in stats-system order, with 0 for
 * resources that were not looted.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Mail;
using ElroRia.Millenium.Mail.Config;
using ElroRia.Millenium.Mail.Widgets;
using ElroRia.Millennium.Stats;
using ElroRia.Millenium.UI.Widgets.Shared.CostsAndBenefits.Parameters;
using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf.Commons;

namespace ElroRia.Millenium.Mail
{
    /// <summary>
    /// Returning march report mail
    /// </summary>
    public sealed class MailReturningMarchReportData : MailReportData<ReturningMarchReport>
    {
        /// <summary>
        /// Cached list; it stays null while neither resource content type is configured.
        /// </summary>
        private List<object> _resources;

        public MailReturningMarchReportData(ReportMail mailData, Category category) : base(mailData, category)
        {
        }

        public override List<object> ResourceList
        {
            get
            {
                // Null only when both content types are absent; either one alone builds the list.
                if (!MailSystem.HasContentType(Configuration, MailContentType.ResourceList) && !MailSystem.HasContentType(Configuration, MailContentType.Unobtanium)) return null;

                if (_resources == null)
                {
                    _resources = new List<object>();

                    MillenniumStatsSystem statsSystem = Systems.Get<MillenniumStatsSystem>();
                    // The VIP entry, when configured, always comes before the regular resources.
                    if (MailSystem.HasContentType(Configuration, MailContentType.Unobtanium))
                    {
                        AddResourceToList(statsSystem.Vip, _resources, Details.LootedResources);
                    }
                    if (MailSystem.HasContentType(Configuration, MailContentType.ResourceList))
                    {
                        for (int i = 0; i < statsSystem.Resources.Count; i++)
                        {
                            AddResourceToList(statsSystem.Resources[i], _resources, Details.LootedResources);
                        }
                    }
                }

                return _resources;
            }
        }

        private void AddResourceToList(ElroRia.Millennium.Stats.Resources.ResourceModel model, List<object> listToAdd, List<Stat> resources)
        {
            // Unlike the delivery report's version, this expects a non-null resource list. A stat
            // id with no loot entry gives 0.
            Stat loot = resources.Find(temp => temp.StatId == model.PossessedStat.Id);
            double value = (loot != null ? loot.CurrentValue : 0);
            string overrideValue;
            // GetRewardAmount supplies both the final value and the display string used for the
            // entry.
            value = MailSystem.GetRewardAmount(true, value, out overrideValue);
            
            listToAdd.Add(new RewardEntryParameters(model.PossessedStat.Id, model.Name, overrideValue, value, true));
        }
    }
}
