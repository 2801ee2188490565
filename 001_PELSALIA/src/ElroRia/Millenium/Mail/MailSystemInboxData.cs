/*
 * Represents a system mail. The SystemMailHeader drives the list row, the read and saved state,
 * and behaviour by mail type. The SystemMailItem details feed reward views. ItemsList,
 * ResourceList and UnlockedSlotsData return null until details are present, then build their
 * entries on first read and cache them. UnlockedSlotsData and UnlockedData also require the
 * header's RewardSource to be MAIN_BASE_SLOT_UNLOCK. UnlockedData lists the buildings returned for
 * the rank carried in Details.
 */
using System;
using System.Collections.Generic;

using Com.Elroria.Millennium.Protobuf.Mail;

using PELSALIA.Millennium;

using ElroRia.Millenium.Balancing;
using ElroRia.Millenium.Buildings;
using ElroRia.Millenium.Mail.Config;
using ElroRia.Millennium.Stats.Resources;
using ElroRia.Millenium.UI.Widgets.Shared.CostsAndBenefits.Parameters;

using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Mail {

    public sealed class MailSystemInboxData : MailDataWithDetails<SystemMailHeader, SystemMailItem> {

        public MailSystemInboxData(SystemMailHeader mailData, Category category) : base(mailData, category) {
            MailId = ShortData.Id;
            ApplyDate(ShortData.SecondsSinceReceived);
            // Only MINIGAME mails get a Go To action, which opens the scheduled events list. Other
            // types leave the action null.
            if(ShortData.type == SystemMailHeader.Type.MINIGAME) {
                GoToEventAction = OpenScheduledEvents;
            }
        }

        #region Implementation of MailData

        public override string HeaderLine0Text { get { return Systems.Get<MailSystem>().GetTextWithFormatting(this, MailContentType.HeaderLine0); } }
        public override string HeaderLine2Text { get { return Systems.Get<MailSystem>().GetTextWithFormatting(this, MailContentType.HeaderLine1); } }

        /// <summary>
        /// Reads Details.Rank, so details must have been received first.
        /// </summary>
        public int VaultLevel { get { return Details.Rank; } }

        void OpenScheduledEvents(MailData mail) {
            Systems.Get<ScheduledEventsSystem>().Helper.ShowEventListScreen();
        }
        #endregion

        #region Cache

        private SystemMailConfig _configuration;
        /// <summary>
        /// Found through MailSystem's Config.Find. A null result is looked up again on the next
        /// read.
        /// </summary>
        public SystemMailConfig Configuration {
            get {
                if(_configuration == null) {
                    _configuration = Systems.Get<MailSystem>().Config.Find(this);
                }
                return _configuration;
            }
        }

        #endregion

        public override void Read() { ShortData.Read = true; }

        public override bool IsRead { get { return ShortData.Read; } }

        public override MailCategoryType ContentCategory { get { return MailCategoryType.SystemMail; } }

        //Event to be used on Go To button click
        public override Action<MailData> GoToEventAction { get; protected set; }

        #region We have more than one type, so we will repeat this for multi mail or we can override once more.

        /// <summary>
        /// A GAME_BONUS mail reports details even before Details is set. For that type, HasDetails
        /// does not guarantee a non-null Details.
        /// </summary>
        public override bool HasDetails { get { return base.HasDetails || ShortData.type == SystemMailHeader.Type.GAME_BONUS; } }

        #endregion

        #region Optional Content

        private List<object> _items;
        /// <summary>
        /// Returns null while Details is missing or has no items, and these checks run on every
        /// read. Otherwise it builds one entry per item once, in list order, with the amount
        /// formatted by LocalizationSystem.Number.
        /// </summary>
        public List<object> ItemsList {
            get {
                if(Details == null)
                    return null;
                if(Details.Items == null || Details.Items.Count == 0)
                    return null;

                if(_items == null) {
                    _items = new List<object>();

                    LocalizationSystem Localization = Systems.Get<LocalizationSystem>();
                    for(int i = 0;i < Details.Items.Count;i++) {
                        string text = Localization.Number(Details.Items[i].Amount, 0);
                        _items.Add(new OneTimeRewardEntryParameters().Set(Details.Items[i].WodId, Details.Items[i].Amount, text));
                    }
                }
                return _items;
            }
        }

        private List<object> _resources;
        /// <summary>
        /// The order is fixed: hard currency, Vip, alliance fund and loyalty points come first.
        /// Each regular resource follows, then each production stat in the dictionary's enumeration
        /// order. A stat appears only when the mail contains it, so the list never follows the
        /// order of Details.Resources.
        /// </summary>
        public List<object> ResourceList {
            get {
                if(Details == null)
                    return null;

                if(Details.Resources == null || Details.Resources.Count == 0)
                    return null;

                if(_resources == null) {
                    _resources = new List<object>();

                    ElroRia.Millennium.Stats.MillenniumStatsSystem system = Systems.Get<ElroRia.Millennium.Stats.MillenniumStatsSystem>();

                    AddResourceToList(system.HardCurrency, _resources, Details.Resources);
                    AddResourceToList(system.Vip, _resources, Details.Resources);
                    AddResourceToList(system.AllianceFund, _resources, Details.Resources);
                    AddResourceToList(system.LoyaltyPoints, _resources, Details.Resources);

                    for(int i = 0;i < system.Resources.Count;i++) {
                        AddResourceToList(system.Resources[i], _resources, Details.Resources);
                    }

                    foreach(ResourceModel model in system.ProductionStats.Values) {
                        AddResourceToList(model, _resources, Details.Resources);
                    }
                }
                return _resources;
            }
        }

        #region Unlocked Slots

        /// <summary>
        /// Null models and stats absent from the mail are skipped, unlike the battle report, which
        /// lists a missing resource as 0. The first matching stat is used. GetRewardAmount gets
        /// true as its first argument, the same argument the battle report passes for an attacking
        /// player.
        /// </summary>
        private void AddResourceToList(ResourceModel model, List<object> listToAdd, List<Com.Elroria.Millennium.Protobuf.Commons.Stat> resources) {
            if(model == null)
                return;

            Com.Elroria.Millennium.Protobuf.Commons.Stat resource = resources.Find(temp => (temp.StatId == model.PossessedStat.Id));
            if(resource != null) {
                string amount;
                double value = MailSystem.GetRewardAmount(true, resource.CurrentValue, out amount);
                listToAdd.Add(new RewardEntryParameters(model.PossessedStat.Id, model.Name, amount, value, true));
            }
        }

        private CustomOneTimeRewardEntryParameters _unlockedSlotsParams;
        /// <summary>
        /// Returns null unless the details carry a non-empty IntList and the reward source is
        /// MAIN_BASE_SLOT_UNLOCK. The entry's description nests the slots text inside the unlocked
        /// text. Both amount texts come from the summed slot count.
        /// </summary>
        public CustomOneTimeRewardEntryParameters UnlockedSlotsData {
            get {
                if(Details == null) {
                    return null;
                }
                if(Details.IntList == null || Details.IntList.Count == 0) {
                    return null;
                }
                if(ShortData.RewardSource != SystemMailHeader.OneTimeRewardSource.MAIN_BASE_SLOT_UNLOCK) {
                    return null;
                }

                if(_unlockedSlotsParams == null) {
                    int amount = GetUnlockedSlotsAmount();
                    MailSystem mailSystem = Systems.Get<MailSystem>();

                    _unlockedSlotsParams = new CustomOneTimeRewardEntryParameters() {
                        CustomDescription = mailSystem.Config.UnlockedLocKey.Text(mailSystem.Config.SlotsLocKey.Text()),
                        Amount = amount,
                        AmountLocalizedText = mailSystem.Config.GenericAmountLocKey.Text(amount),
                        CustomAmount = mailSystem.Config.GenericAmountLocKey.Text(amount),
                        CustomIcon = "slot_unlock"
                    };
                }

                return _unlockedSlotsParams;
            }
        }

        /// <summary>
        /// For each id in IntList, adds the slot count of the first MainBaseSlotsGroups entry with
        /// that id. Unmatched ids add nothing, and a repeated id counts again. Example: IntList [4,
        /// 7], with group 4 holding 3 slots and group 7 holding 2, gives 5.
        /// </summary>
        private int GetUnlockedSlotsAmount() {
            int amount = 0;
            GameConfig gameConfig = Systems.Get<MillenniumBalancingSystem>().Config.GameConfig;
            for(int j = 0;j < Details.IntList.Count;j++) {
                for(int i = 0;i < gameConfig.MainBaseSlotsGroups.Length;i++) {
                    if(Details.IntList[j] == gameConfig.MainBaseSlotsGroups[i].Id) {
                        amount += gameConfig.MainBaseSlotsGroups[i].Slots.Length;
                        break;
                    }
                }
            }
            return amount;
        }

        #endregion

        #region Unlocking Buildings and Resources

        private List<object> _unlockedData;
        /// <summary>
        /// Passes Details.Rank to GetBuildingsUnlockedAtMiningRigLevelUp. When no buildings come
        /// back, _unlockedData stays null, so the lookup repeats on each read and null is returned.
        /// Each entry carries a building id with amount 0 and empty text.
        /// </summary>
        public List<object> UnlockedData {
            get {
                if(Details == null) {
                    return null;
                }
                if(ShortData.RewardSource != SystemMailHeader.OneTimeRewardSource.MAIN_BASE_SLOT_UNLOCK) {
                    return null;
                }

                if(_unlockedData == null) {
                    List<int> buildingsUnlocked = Systems.Get<MillenniumBuildingSystem>().GetBuildingsUnlockedAtMiningRigLevelUp(Details.Rank);
                    if(buildingsUnlocked.Count > 0) {
                        _unlockedData = new List<object>();
                        for(int i = 0;i < buildingsUnlocked.Count;i++) {
                            _unlockedData.Add(new OneTimeRewardEntryParameters().Set(buildingsUnlocked[i], 0, string.Empty));
                        }
                    }
                }

                return _unlockedData;
            }
        }

        #endregion

        #endregion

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
    }
}
