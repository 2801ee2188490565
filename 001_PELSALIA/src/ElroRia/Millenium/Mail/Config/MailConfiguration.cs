/*
 * Central mail configuration that looks up the settings for a given mail. Report, notice and
 * system mail lookups each scan one list from the ReportsConfig, NoticesConfig or
 * SystemMailsConfig asset in order. They return the first entry whose filters all match, or null
 * when none do, so specific entries must come before general ones. Which empty filter lists act as
 * wildcards differs per lookup. It also picks scouting, color and banner settings for report
 * mails.
 */
using System;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Mail;
using UnityEngine;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Mail.Config
{
    [System.Serializable]
    public sealed class MailConfiguration : ScriptableObject
    {
        [SerializeField]
        public ReportsConfig ReportsConfig;

        [SerializeField]
        public NoticesConfig NoticesConfig;

        [SerializeField]
        public SystemMailsConfig SystemMailsConfig;

        [SerializeField]
        public LocalizationKey SystemSenderName;

        [SerializeField]
        public LocalizationKey GenericAllianceTagAndName;

        [SerializeField]
        public LocalizationKey GenericPositionLocKey;

        [SerializeField]
        public LocalizationKey GenericPowerLocKey;

        [SerializeField]
        public LocalizationKey GenericLevelFormatLocKey;

        [SerializeField]
        public LocalizationKey GenericAmountLocKey;

        [SerializeField]
        public LocalizationKey UnitsTotalAmountLocKey;

        [SerializeField]
        public LocalizationKey ScoutingTargetTypeLocKey;

        [SerializeField]
        public LocalizationKey UnlockedLocKey;

        [SerializeField]
        public LocalizationKey SlotsLocKey;

        [SerializeField]
        public List<WodIdAsset> IgnoreHeroBoostsWodIds;

        /// <summary>
        /// The most mails a category's list shows.
        /// </summary>
        [SerializeField]
        public int MaxShowedMailPerCategoryAmount = 50;

        /// <summary>
        /// Matches on type, then scenario, status and participant, and each empty list is a
        /// wildcard. For example, an entry for the mail's type with Statuses [S] and the other
        /// lists empty matches any scenario and participant, but only status S.
        /// </summary>
        public ReportConfig Find(ReportMail mailData)
        {
            ReportConfig result = null;

            for (var i = 0; i < ReportsConfig.ReportConfigurations.Count; ++i)
            {
                var index = ReportsConfig.ReportConfigurations[i];

                if (index.ReportType == mailData.Type)
                {
                    if (index.Scenarios.Count == 0 || index.Scenarios.Contains(mailData.ScenarioType))
                    {
                        if (index.Statuses.Count == 0 ||
                            index.Statuses.Contains(mailData.Status))
                        {
                            if ((index.ParticipantsType.Count == 0 ||
                                 index.ParticipantsType.Contains(mailData.ParticipantType)))
                            {
                                result = index;
                                break;
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Matches on the notice type alone; the first configuration with that type wins.
        /// </summary>
        public NoticeConfig Find(MailNoticeData mailData)
        {
            NoticeConfig result = null;

            for (var i = 0; i < NoticesConfig.NoticeConfigurations.Count; ++i)
            {
                var index = NoticesConfig.NoticeConfigurations[i];

                if (index.NoticeType == mailData.ShortData.Type)
                {
                    result = index;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Matches on the system mail type alone; the first entry with that type wins.
        /// </summary>
        public SystemMailConfig Find(MailSystemInboxData mailData)
        {
            SystemMailConfig result = null;

            for (int i = 0; i < SystemMailsConfig.SystemMailConfigurations.Count; ++i)
            {
                var index = SystemMailsConfig.SystemMailConfigurations[i];
                if (index.SystemMailType == mailData.ShortData.type)
                {
                    result = index;
                    break;
                }
            }

            return result;
        }
        
        /*-------------------------------------------------------------------------*/
        public ScoutingModulesConfiguration GetScoutingConfiguration(ReportMail mailData)
        {
            // Only scouting reports have module settings. For them, the first entry with the same
            // scenario type is returned, or null.
            if (mailData.Type != ReportType.SCOUTING)
            {
                return null;
            }

            return ReportsConfig.ScoutingModulesConfigurations.Find(temp =>
            {
                return temp.ScenarioType == mailData.ScenarioType;
            });
        }

        /// <summary>
        /// Chooses between the two color sets stored on ReportsConfig by the flag alone.
        /// </summary>
        public BattleDetailsColorConfig GetColorConfiguration(bool isPlayerActive)
        {
            return isPlayerActive
                ? ReportsConfig.ActivePlayerBattleDetailsColorConfig
                : ReportsConfig.NonactivePlayerBattleDetailsColorConfig;
        }

        /// <summary>
        /// The content type must match exactly. Reports, Scenarios, ReportStatus and Participants
        /// then each pass when empty or when they contain the mail's value, and the first entry
        /// passing all of them is returned.
        /// </summary>
        public BaseMailContentConfiguration Find(ReportMail mailData, MailContentType contentType)
        {
            BaseMailContentConfiguration result = null;

            for (var i = 0; i < ReportsConfig.ReportContentConfigurations.Count; ++i)
            {
                var index = ReportsConfig.ReportContentConfigurations[i];

                if (index.ContentType == contentType)
                {
                    if (index.Reports.Count == 0 || index.Reports.Contains(mailData.Type))
                    {
                        if (index.Scenarios.Count == 0 || index.Scenarios.Contains(mailData.ScenarioType))
                        {
                            if (index.ReportStatus.Count == 0 || index.ReportStatus.Contains(mailData.Status))
                            {
                                if ((index.Participants.Count == 0 ||
                                     index.Participants.Contains(mailData.ParticipantType)))
                                {
                                    result = index;
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Unlike the report lookup, an empty Participants list is no wildcard. An entry needs the
        /// exact content type, the notice type and a listed participant type.
        /// </summary>
        public BaseMailContentConfiguration Find(MailNoticeData mailData, MailContentType contentType)
        {
            BaseMailContentConfiguration result = null;

            for (var i = 0; i < NoticesConfig.NoticeContentConfigurations.Count; ++i)
            {
                var index = NoticesConfig.NoticeContentConfigurations[i];

                if (index.ContentType == contentType)
                {
                    if (index.NoticeType == mailData.ShortData.Type)
                    {
                        if ((index.Participants.Contains(mailData.ParticipantType)))
                        {
                            result = index;
                            break;
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// SystemMailTypes and OneTimeRewardSources each pass when they contain the mail's value or
        /// are empty.
        /// </summary>
        public BaseMailContentConfiguration Find(MailSystemInboxData mailData, MailContentType contentType)
        {
            BaseMailContentConfiguration result = null;

            for (int i = 0; i < SystemMailsConfig.SystemMailContentConfigurations.Count; ++i)
            {
                var index = SystemMailsConfig.SystemMailContentConfigurations[i];

                if (index.ContentType == contentType)
                {
                    if (index.SystemMailTypes.Contains(mailData.ShortData.type) || index.SystemMailTypes.Count == 0)
                    {
                        if (index.OneTimeRewardSources.Contains(mailData.ShortData.RewardSource) ||
                            index.OneTimeRewardSources.Count == 0)
                        {
                            result = index;
                            break;
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Reports has no wildcard, so an entry with an empty Reports list never matches, while
        /// empty participant or status lists match all. AdditionalParameter -1 skips the
        /// MercBaseLevel check; any other value must equal it. The first matching banner is
        /// returned, or null.
        /// </summary>
        public ReportBannerImageConfig GetReportBannerImageConfig(ReportMail mail)
        {
            return ReportsConfig.BannerConfigurations.Find(temp =>
            {
                return (temp.Reports.Contains(mail.Type) &&
                        (temp.ParticipantsType.Count == 0 || temp.ParticipantsType.Contains(mail.ParticipantType)) &&
                        (temp.Statuses.Count == 0 || temp.Statuses.Contains(mail.Status)) &&
                        (temp.AdditionalParameter == -1 || temp.AdditionalParameter == mail.MercBaseLevel));
            });
        }
    }
}
