/*
 * Tracks the vault level, its investment options and the player's single running investment. Level
 * options are built from the downloaded game config in SetGameConfig. Server events update the
 * level, start, finish, withdraw or collect investments, and are re-broadcast as client-side
 * events. A running investment counts down locally in UpdateActiveInvestmentTimer. When the
 * countdown ends, the investment moves to FinishedInvestment and an in-game notification is shown;
 * a local notification is also scheduled for the same moment. The highest level seen and a "new
 * vault" flag are stored through SaveSystem, and this state is reloaded on each login.
 */
using System;
using System.Collections.Generic;
using Assets.ElroRia.Millenium.Scripts.Network.Commands.Cheats;
using Com.Elroria.Millennium.Protobuf.Vault;
using PELSALIA.Millennium.Server;
using ElroRia.Millenium.Balancing;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Millenium.Localization;
using ElroRia.Millenium.Network;
using ElroRia.Millennium.Stats;
using ElroRia.Millenium.Utils;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Notifications;
using ElroRia.Moonshots.Shared;
using Opencoding.CommandHandlerSystem;
using UnityEngine;
using InvestmentOption = Com.Elroria.Millennium.Protobuf.Vault.InvestmentOption;

namespace PELSALIA.Millennium
{
    public class VaultSystem : MonoBehaviour, ISystem, IValidateAssetCallbackReceiver
    {
        /// <summary>
        /// Bundles here are matched against the live stats system by GetCurrentLevelOption and
        /// GetCurrentLevelOptions.
        /// </summary>
        [SerializeField] private List<VaultInvestmentStatsBundle> VaultInvestmentMapping;
        /// <summary>
        /// Bundles here are matched against config abilities in SetGameConfig, and are used for
        /// stat formatters and asset validation.
        /// </summary>
        [SerializeField] private List<VaultInvestmentStatsBundle> VaultInvestmentModifierMapping;

        [SerializeField] private LocalizationKey  _dayNumberFormatter;
        
        [SerializeField] private WodIdAsset _notificationInvestmentReady;

        public int InvestmentOptionsCount
        {
            get
            {
                // Zero doubles as "not yet computed", so the enum's name count is worked out once
                // and then cached.
                if (_investmentOptionsCount == 0)
                {
                    _investmentOptionsCount = Enum.GetNames(typeof(InvestmentOption)).Length;
                }
                
                return _investmentOptionsCount;
            }
        }

        public int CurrentVaultLevel { get; private set; }

        public int MaxVaultLevel { get; private set; }

        public VaultInvestmentData ActiveInvestment { get; private set; }

        public VaultInvestmentData FinishedInvestment { get; private set; }

        /// <summary>
        /// Starts from the server's remaining seconds and is lowered by real elapsed time on each
        /// update tick.
        /// </summary>
        public double ActiveInvestmentSecondsLeft { get; private set; }

        /// <summary>
        /// Set when the server reports a level above the locally saved one; cleared by OnVaultOpen.
        /// </summary>
        public bool LocalIsVaultNew { get; private set; }

        public int LocalVaultLevel { get; private set; }

        /// <summary>
        /// Maps vault level to investment option to the config values for that option. It is filled
        /// by SetGameConfig, and options left with no values are removed from it.
        /// </summary>
        private Dictionary<int, Dictionary<InvestmentOption, VaultLevelOption>> _vaultLevelOptionByLevelByOption = new Dictionary<int, Dictionary<InvestmentOption, VaultLevelOption>>();
        private VaultLevelWod[] _vaultLevels;
        private int _investmentOptionsCount;

        /// <summary>
        /// Cleared on each StartActiveInvestment, so each started investment produces at most one
        /// in-game "ready" notification.
        /// </summary>
        private bool _showInvestmentReadyNotificationOnce;

        private UpdateHandler _updateHandler;
        /// <summary>
        /// Real-time baseline, so each timer tick subtracts only the time elapsed since the
        /// previous tick.
        /// </summary>
        private double _timeAtLastUpdate;

        public void AwakeSystem()
        {
            AddListeners();

            // Cheat command "ChangeInvestmentTime" forwards the given seconds to the server as a
            // VaultInvestmentTimeCheatCommand.
            CommandHandlers.RegisterCommandHandler<int>(secondsLeft =>
            {
                Systems.Get<MillenniumNetworkSystem>()
                    .SendCommand(new VaultInvestmentTimeCheatCommand(secondsLeft));
            }, "ChangeInvestmentTime");
        }

        public void PostAwakeSystem()
        {
            // ResetActiveInvestment and StartActiveInvestment call this handler, so they need
            // PostAwakeSystem to have run first.
            _updateHandler = this.CreateUpdateHandler(UpdateActiveInvestmentTimer);
        }

        private void OnDestroy()
        {
            RemoveListeners();
        }

        private void AddListeners()
        {
            Systems.Get<MillenniumBalancingSystem>().AddOnConfigDownloadedCallback(SetGameConfig);

            this.Listeners()
                .Add<ServerVaultCollectedInvestmentEvent>(OnServerVaultCollectedInvestmentEvent)
                .Add<ServerVaultStartedInvestmentEvent>(OnServerVaultStartedInvestmentEvent)
                .Add<ServerVaultWithdrawnInvestmentEvent>(OnServerVaultWithdrawnInvestmentEvent)
                .Add<ServerVaultUpdatedEvent>(OnServerVaultUpdatedEvent)
                .Add<ServerVaultUpgradedEvent>(OnServerVaultUpgradedEvent)
                .Add<LoginSuccessEvent>(OnLoginSuccessEvent);
        }

        private void RemoveListeners()
        {
            _updateHandler.StopUpdate();
            this.Listeners().RemoveAll();
        }

        private void SetGameConfig(GameConfigScriptable config)
        {
            GameConfig gameConfig = config.GameConfig;
            // The level array is kept for GetLevelWod, which looks up levels by their Level value.
            _vaultLevels = gameConfig.VaultLevels;

            for (int vaultLevelIndex = 0; vaultLevelIndex < gameConfig.VaultLevels.Length; vaultLevelIndex++)
            {
                VaultLevelWod vaultLevelWod = gameConfig.VaultLevels[vaultLevelIndex];
                if (!_vaultLevelOptionByLevelByOption.ContainsKey(vaultLevelWod.Level))
                {
                    _vaultLevelOptionByLevelByOption[vaultLevelWod.Level] = new Dictionary<InvestmentOption, VaultLevelOption>();
                }
                
                // MaxVaultLevel is raised only for levels that have at least one ability.
                for (int vaultAbilityIndex = 0; vaultAbilityIndex < vaultLevelWod.Abilities.Count; vaultAbilityIndex++)
                {
                    MaxVaultLevel = vaultLevelWod.Level > MaxVaultLevel ? vaultLevelWod.Level : MaxVaultLevel;
                    
                    // Each ability is checked against every modifier bundle. An option entry is
                    // created for each bundle's option, and the ability fills the one field whose
                    // stat Id it matches. For example, an ability whose Id equals a bundle's
                    // duration stat sets that option's Duration to its integer quantity.
                    for (int vaultInvestmentMappingIndex = 0; vaultInvestmentMappingIndex < VaultInvestmentModifierMapping.Count; vaultInvestmentMappingIndex++)
                    {
                        InvestmentOption investmentOption = VaultInvestmentModifierMapping[vaultInvestmentMappingIndex].InvestmentOption;
                        
                        if (!_vaultLevelOptionByLevelByOption[vaultLevelWod.Level].ContainsKey(investmentOption))
                        {
                            _vaultLevelOptionByLevelByOption[vaultLevelWod.Level][investmentOption] = new VaultLevelOption {InvestmentOption = investmentOption};
                        }
                        
                        QuantityItemWod quantityItemWod = vaultLevelWod.Abilities[vaultAbilityIndex];
                        VaultInvestmentStatsBundle vaultInvestmentStatsBundle = VaultInvestmentModifierMapping[vaultInvestmentMappingIndex];
                        
                        VaultLevelOption levelOption = _vaultLevelOptionByLevelByOption[vaultLevelWod.Level][investmentOption];

                        if (vaultInvestmentStatsBundle.VaultDurationStat.Id == quantityItemWod.Id)
                        {
                            levelOption.Duration = (int)quantityItemWod.IntegerQuantity;
                        }
                        else if (vaultInvestmentStatsBundle.VaultInteresetStat.Id == quantityItemWod.Id)
                        {
                            levelOption.Interest = (float)quantityItemWod.Quantity;
                        }
                        else if (vaultInvestmentStatsBundle.VaultMaxInvestmentStat.Id == quantityItemWod.Id)
                        {
                            levelOption.MaxInvestment = (int)quantityItemWod.IntegerQuantity;
                        }
                        else if (vaultInvestmentStatsBundle.VaultMinInvestmentStat.Id == quantityItemWod.Id)
                        {
                            levelOption.MinInvestment = (int)quantityItemWod.IntegerQuantity;
                        }
                    }
                }

                // Options whose fields were never filled are removed, so lookups later find only
                // options that have config data. Only the option values from 1 to
                // InvestmentOptionsCount are checked here.
                for (int optionIndex = 1; optionIndex <= InvestmentOptionsCount; optionIndex++)
                {
                    InvestmentOption investmentOption = (InvestmentOption) optionIndex;
                    if (_vaultLevelOptionByLevelByOption[vaultLevelWod.Level].TryGetValue(investmentOption, out VaultLevelOption levelOption))
                    {
                        if (levelOption.IsEmpty())
                        {
                            _vaultLevelOptionByLevelByOption[vaultLevelWod.Level].Remove(investmentOption);
                        }
                    }
                }
            }
        }

        private void UpdateActiveInvestmentTimer()
        {
            // Real time is used, so the countdown is not affected by Time.timeScale. For example,
            // 10 seconds left and a tick 0.5 seconds later leaves 9.5.
            ActiveInvestmentSecondsLeft -= Time.realtimeSinceStartup - _timeAtLastUpdate;

            if (ActiveInvestmentSecondsLeft <= 0.0 && ActiveInvestment != null)
            {
                // A copy is made because ResetActiveInvestment below nulls ActiveInvestment.
                FinishedInvestment = new VaultInvestmentData
                {
                    InvestmentOption = ActiveInvestment.InvestmentOption,
                    InvestmentAmount = ActiveInvestment.InvestmentAmount,
                    InvestmentSeconds = ActiveInvestment.InvestmentSeconds,
                    InvestmentSecondsRemaining = ActiveInvestment.InvestmentSecondsRemaining,
                    InvestmentInterest = ActiveInvestment.InvestmentInterest
                };

                EventsManager.SendEvent<VaultInvestmentFinishedEvent>();
                // This must run before ResetActiveInvestment, because it reads ActiveInvestment to
                // work out the payout.
                ShowInvestmentReadyNotification();
                
                ResetActiveInvestment();
            }

            _timeAtLastUpdate = Time.realtimeSinceStartup;
        }

        #region Server Event Handlers

        private void OnServerVaultCollectedInvestmentEvent(ServerVaultCollectedInvestmentEvent eventData)
        {
            // Collecting clears both references, so GetInvestmentState returns Ready for every
            // option again.
            FinishedInvestment = null;
            ActiveInvestment = null;

            EventsManager.SendEvent<VaultCollectedInvestmentEvent>();
        }

        private void OnServerVaultStartedInvestmentEvent(ServerVaultStartedInvestmentEvent eventData)
        {
            // StartActiveInvestment has to come first, because scheduling the notification reads
            // ActiveInvestment.
            StartActiveInvestment(eventData.VaultInvestment);
            
            ScheduleInvestmentReadyNotification(eventData.VaultInvestment.InvestmentSecondsRemaining);
            
            EventsManager.SendEvent<VaultStartedInvestmentEvent>(new VaultStartedInvestmentEvent().Set(eventData.VaultInvestment));
        }

        private void OnServerVaultWithdrawnInvestmentEvent(ServerVaultWithdrawnInvestmentEvent eventData)
        {
            ResetActiveInvestment();
            // Passing 0 only cancels the pending local vault notification.
            ScheduleInvestmentReadyNotification(0);
            EventsManager.SendEvent<VaultWithdrawnInvestmentEvent>();
        }

        private void OnServerVaultUpdatedEvent(ServerVaultUpdatedEvent eventData)
        {
            // The comparison is made before CurrentVaultLevel is overwritten. After login the
            // level is -1, so the first update for any level from 0 up spawns the vault.
            bool spawnVault = eventData.VaultLevel != CurrentVaultLevel;
                
            CheckIsVaultNew(eventData.VaultLevel);
                    
            CurrentVaultLevel = eventData.VaultLevel;
            
            if (spawnVault)
            {
                EventsManager.SendEvent<SpawnVaultEvent>(new SpawnVaultEvent().Set(eventData.VaultLevel));
            }

            if (eventData.VaultInvestment != null)
            {
                // Any remaining time restarts the local countdown. Zero or less means the
                // investment is already done and waiting to be collected.
                if (eventData.VaultInvestment.InvestmentSecondsRemaining > 0)
                {
                    StartActiveInvestment(eventData.VaultInvestment);
                    ScheduleInvestmentReadyNotification(eventData.VaultInvestment.InvestmentSecondsRemaining);
                }
                else
                {
                    FinishedInvestment = eventData.VaultInvestment;
                }
            }
            
            EventsManager.SendEvent<VaultUpdatedEvent>();
        }

        private void OnServerVaultUpgradedEvent(ServerVaultUpgradedEvent eventData)
        {
            // VaultUpgradedEvent is sent only when the level actually changed, together with the
            // spawn.
            bool spawnVault = eventData.VaultLevel != CurrentVaultLevel;
            
            CheckIsVaultNew(eventData.VaultLevel);

            CurrentVaultLevel = eventData.VaultLevel;

            if (spawnVault)
            {
                EventsManager.SendEvent<SpawnVaultEvent>(new SpawnVaultEvent().Set(eventData.VaultLevel));
                EventsManager.SendEvent<VaultUpgradedEvent>(new VaultUpgradedEvent().Set(eventData.VaultLevel));
            }
        }

        private void CheckIsVaultNew(int newLevel)
        {
            // Only a level above the highest one saved locally marks the vault as new, so
            // returning to an already seen level does not.
            if (newLevel > LocalVaultLevel)
            {
                LocalVaultLevel = newLevel;
                LocalIsVaultNew = true;
                
                SaveVaultState();
            }
        }
        
        #endregion

        #region Login Event Handlers

        private void OnLoginSuccessEvent(LoginSuccessEvent eventData)
        {
            // Resetting to -1 makes the first server update after login count as a level change
            // and spawn the vault.
            CurrentVaultLevel = -1;

            ResetActiveInvestment();
            LoadVaultData();
            // The vault query is sent after local state is reset and reloaded, so the server's
            // reply fills a clean state.
            EventsManager.SendEvent(new VaultQueryEvent());
        }

        #endregion

        private VaultLevelWod GetCurrentLevelWod()
        {
            return GetLevelWod(CurrentVaultLevel);
        }

        private VaultLevelWod GetNextLevelWod()
        {
            return GetLevelWod(CurrentVaultLevel + 1);
        }

        /// <summary>
        /// Linear search by Level value. Returns null when no level matches, for example past the
        /// highest level.
        /// </summary>
        private VaultLevelWod GetLevelWod(int level)
        {
            for (int i = 0; i < _vaultLevels.Length; i++)
            {
                VaultLevelWod levelWod = _vaultLevels[i];

                if (levelWod.Level == level)
                {
                    return levelWod;
                }
            }

            return null;
        }
        
        
        private void ResetActiveInvestment()
        {
            // Stopping the handler here also ends the countdown. A running countdown calls this
            // once it reaches zero.
            ActiveInvestmentSecondsLeft = 0;
            _updateHandler.StopUpdate();
            ActiveInvestment = null;
        }
        
        private void StartActiveInvestment(VaultInvestmentData investmentData)
        {
            _showInvestmentReadyNotificationOnce = false;
            // The baseline is set just before the update starts, so the first tick does not
            // subtract time from before this investment.
            ActiveInvestmentSecondsLeft = investmentData.InvestmentSecondsRemaining;
            _timeAtLastUpdate = Time.realtimeSinceStartup;
            _updateHandler.StartUpdate();
            ActiveInvestment = investmentData;
        }

        private void ShowInvestmentReadyNotification()
        {
            if (!_showInvestmentReadyNotificationOnce)
            {
                _showInvestmentReadyNotificationOnce = true;
                
                // The payout shown is the amount times the interest, formatted by the localization
                // system.
                double moneyResult = ActiveInvestment.InvestmentAmount * ActiveInvestment.InvestmentInterest;
                string formattedMoney = Systems.Get<LocalizationSystem>().Number(moneyResult);

                NotificationEvent notificationEvent = new NotificationEvent(_notificationInvestmentReady.Id, formattedMoney);
                EventsManager.SendEvent(notificationEvent);
            }
        }
        
        private void ScheduleInvestmentReadyNotification(long timeLeft)
        {
            // The previous vault notification is always cancelled first, so at most one is ever
            // scheduled.
            EventsManager.SendEvent<CancelLocalNotificationEvent>(new CancelLocalNotificationEvent(LocalNotificationType.VAULT));
            
            if (timeLeft > 0)
            {
                double moneyResult = ActiveInvestment.InvestmentAmount * ActiveInvestment.InvestmentInterest;
                string formattedMoney = Systems.Get<LocalizationSystem>().Number(moneyResult);
                
                ScheduleLocalNotificationEvent localNotificationEvent = new ScheduleLocalNotificationEvent().Set(_notificationInvestmentReady.Id, LocalNotificationType.VAULT, timeLeft, formattedMoney);
                EventsManager.SendEvent(localNotificationEvent);
            }
        }

        /// <summary>
        /// The result follows option order from 1 to InvestmentOptionsCount and is empty for a
        /// level with no config entry.
        /// </summary>
        public List<VaultLevelOption> GetLevelOptions(int vaultLevel)
        {
            List<VaultLevelOption> result = new List<VaultLevelOption>();

            for (int optionIndex = 1; optionIndex <= InvestmentOptionsCount; optionIndex++)
            {
                if (_vaultLevelOptionByLevelByOption.TryGetValue(vaultLevel, out var vaultOptionByOption))
                {
                    if (vaultOptionByOption.TryGetValue((InvestmentOption)optionIndex, out VaultLevelOption option))
                    {
                        result.Add(option);
                    }
                }
            }
            
            return result;
        }

        /// <summary>
        /// Only options configured for the current level are kept. Their values come from live
        /// stats through GetCurrentLevelOption, and one entry is added for each matching bundle.
        /// </summary>
        public List<VaultLevelOption> GetCurrentLevelOptions()
        {
            List<VaultLevelOption> result = new List<VaultLevelOption>();

            List<VaultLevelOption> vaultLevelOptions = GetLevelOptions(CurrentVaultLevel);
            
            for (int levelOptionIndex = 0; levelOptionIndex < vaultLevelOptions.Count; levelOptionIndex++)
            {
                InvestmentOption investmentOption = vaultLevelOptions[levelOptionIndex].InvestmentOption;

                for (int vaultInvestmentMappingIndex = 0; vaultInvestmentMappingIndex < VaultInvestmentMapping.Count; vaultInvestmentMappingIndex++)
                {
                    VaultInvestmentStatsBundle statsBundle = VaultInvestmentMapping[vaultInvestmentMappingIndex];

                    if (statsBundle.InvestmentOption == investmentOption)
                    {
                        VaultLevelOption vaultLevelOption = GetCurrentLevelOption(investmentOption);

                        if (vaultLevelOption != null)
                        {
                            result.Add(vaultLevelOption);
                        }
                    }
                }
            }
            
            return result;
        }

        /// <summary>
        /// Values come from the stats system, not from the config table. Stats that are missing
        /// leave their fields at default. The first matching bundle that yields a non-empty option
        /// is returned, otherwise null.
        /// </summary>
        public VaultLevelOption GetCurrentLevelOption(InvestmentOption investmentOption)
        {
            var statSystem = Systems.Get<MillenniumStatsSystem>();
            for (int vaultInvestmentMappingIndex = 0; vaultInvestmentMappingIndex < VaultInvestmentMapping.Count; vaultInvestmentMappingIndex++)
            {
                VaultInvestmentStatsBundle statsBundle = VaultInvestmentMapping[vaultInvestmentMappingIndex];

                if (statsBundle.InvestmentOption == investmentOption)
                {
                    VaultLevelOption levelOption = new VaultLevelOption {InvestmentOption = investmentOption};
                    
                    var durationValueStat = statSystem.GetStatById(statsBundle.VaultDurationStat.Id);
                    if (durationValueStat != null)
                    {
                        levelOption.Duration = (int)durationValueStat.Value;
                    }

                    var interestValueStat = statSystem.GetStatById(statsBundle.VaultInteresetStat.Id);
                    if (interestValueStat != null)
                    {
                        levelOption.Interest = (float)interestValueStat.Value;
                    }

                    var maxInvestmentValueStat = statSystem.GetStatById(statsBundle.VaultMaxInvestmentStat.Id);
                    if (maxInvestmentValueStat != null)
                    {
                        levelOption.MaxInvestment = (int)maxInvestmentValueStat.Value;
                    }

                    var minInvestmentValueStat = statSystem.GetStatById(statsBundle.VaultMinInvestmentStat.Id);
                    if (minInvestmentValueStat != null)
                    {
                        levelOption.MinInvestment = (int)minInvestmentValueStat.Value;
                    }

                    if (!levelOption.IsEmpty())
                    {
                        return levelOption;
                    }
                }
            }

            return null;
        }

        public bool IsInvestmentOngoing()
        {
            return ActiveInvestment != null;
        }
        
        /// <summary>
        /// A finished investment takes priority over a running one. The option it belongs to is
        /// Completed or Ongoing, every other option is Blocked, and with neither investment every
        /// option is Ready.
        /// </summary>
        public InvestmentState GetInvestmentState(InvestmentOption investmentOption)
        {
            if (FinishedInvestment != null)
            {
                return FinishedInvestment.InvestmentOption == investmentOption ? InvestmentState.Completed : InvestmentState.Blocked;
            }
            else if (ActiveInvestment != null)
            {
                return ActiveInvestment.InvestmentOption == investmentOption ? InvestmentState.Ongoing : InvestmentState.Blocked;
            }
            
            return InvestmentState.Ready;
        }

        public bool GetFormattedStat(InvestmentOption investmentOption, out StatFormatter duration, out StatFormatter maxInvest, out StatFormatter minInvest, out StatFormatter interest)
        {
            StatFormatter tempFormatter = null;
            // All outputs start as null. The last bundle that matches the option sets the
            // formatters.
            duration = maxInvest = minInvest = interest = tempFormatter;

            for (int vaultInvestmentMappingIndex = 0; vaultInvestmentMappingIndex < VaultInvestmentModifierMapping.Count; vaultInvestmentMappingIndex++)
            {
                VaultInvestmentStatsBundle statsBundle = VaultInvestmentModifierMapping[vaultInvestmentMappingIndex];

                if (statsBundle.InvestmentOption == investmentOption)
                {
                    MillenniumStatsSystem statSystem = Systems.Get<MillenniumStatsSystem>();
                    duration = statSystem.StatFormattingHelper.GetStatFormatter(statsBundle.VaultDurationStat.Id);
                    interest = statSystem.StatFormattingHelper.GetStatFormatter(statsBundle.VaultInteresetStat.Id);
                    minInvest = statSystem.StatFormattingHelper.GetStatFormatter(statsBundle.VaultMinInvestmentStat.Id);
                    maxInvest = statSystem.StatFormattingHelper.GetStatFormatter(statsBundle.VaultMaxInvestmentStat.Id);
                }
            }

            // True only when all four formatters were found.
            return duration != null && interest != null && minInvest != null && maxInvest != null;
        }

        /// <summary>
        /// Returns the config Duration for the option at the current level, put through the day
        /// number formatter and cut to an int. It needs a matching modifier bundle, a config entry
        /// and a duration formatter, and returns 0 if any of these is missing.
        /// </summary>
        public int GetFormattedDayForInvestmentOption(InvestmentOption investmentOption)
        {
            MillenniumLocalizationSystem localizationSystem = Systems.Get<MillenniumLocalizationSystem>();
            
            for (int vaultInvestmentMappingIndex = 0; vaultInvestmentMappingIndex < VaultInvestmentModifierMapping.Count; vaultInvestmentMappingIndex++)
            {
                VaultInvestmentStatsBundle statsBundle = VaultInvestmentModifierMapping[vaultInvestmentMappingIndex];
                
                if (statsBundle.InvestmentOption == investmentOption)
                {
                    MillenniumStatsSystem statSystem = Systems.Get<MillenniumStatsSystem>();

                    if (_vaultLevelOptionByLevelByOption.ContainsKey(CurrentVaultLevel) && _vaultLevelOptionByLevelByOption[CurrentVaultLevel].TryGetValue(investmentOption, out VaultLevelOption levelOption))
                    {
                        StatFormatter formatter = statSystem.StatFormattingHelper.GetStatFormatter(statsBundle.VaultDurationStat.Id);
                
                        if (formatter != null)
                        {
                            return (int)localizationSystem.GetProcessedNumber(levelOption.Duration, _dayNumberFormatter.Key, 0);
                        }
                    }
                }
            }

            return 0;
        }

        public float GetInterest(InvestmentOption investmentOption)
        {
            VaultLevelOption levelOption = GetCurrentLevelOption(investmentOption);

            if (levelOption != null)
            {
                return levelOption.Interest;
            }

            return 0.0f;
        }

        /// <summary>
        /// Finds the first offer whose PricePoint equals the next level's unlock price id. Returns
        /// an empty string when there is no next level, no offers or no matching offer.
        /// </summary>
        public string GetNextLevelUnlockPrice()
        {
            VaultLevelWod nextLevel = GetNextLevelWod();

            if (nextLevel != null)
            {
                MillenniumPaymentsSystem paymentSystem = Systems.Get<MillenniumPaymentsSystem>();
                List<Com.Elroria.Millennium.Protobuf.Payment.Offer> offers = paymentSystem.Offers;
                if (offers != null)
                {
                    for (int offerIndex = 0; offerIndex < offers.Count; offerIndex++)
                    {
                        var offer = offers[offerIndex];
                        if (offer.PricePoint == nextLevel.MinimumOfferPriceIdToUnlockBuildingLevel)
                        {
                            return paymentSystem.GetPriceAsString(offer);
                        }
                    }
                }
            }

            return string.Empty;
        }

        public bool IsAssetValid()
        {
            // At least one bundle is needed for each investment option name, and each bundle must
            // reference all four stats.
            if (VaultInvestmentModifierMapping.Count == 0 || VaultInvestmentModifierMapping.Count < InvestmentOptionsCount)
            {
                return false;
            }

            foreach (VaultInvestmentStatsBundle statsBundle in VaultInvestmentModifierMapping)
            {
                if (statsBundle.VaultDurationStat == null || statsBundle.VaultInteresetStat == null ||
                    statsBundle.VaultMaxInvestmentStat == null || statsBundle.VaultMinInvestmentStat == null)
                {
                    return false;
                }
            }
            
            return true;
        }

        /// <summary>
        /// The new flag is cleared and saved, and VaultUpdatedEvent is sent so listeners pick up
        /// the change.
        /// </summary>
        public void OnVaultOpen()
        {
            LocalIsVaultNew = false;
            
            SaveVaultState();
            
            EventsManager.SendEvent<VaultUpdatedEvent>();
        }
        
        private void SaveVaultState()
        {
            // These two keys are also read back by LoadVaultData.
            Systems.Get<SaveSystem>().Save("vault_level", LocalVaultLevel);
            Systems.Get<SaveSystem>().Save("vault_is_new", LocalIsVaultNew);
        }
        
        private void LoadVaultData()
        {
            // Without saved data the level defaults to -1 and the vault counts as new, so the
            // first server level at 0 or above is treated as new.
            int localLevel = -1;
            if (Systems.Get<SaveSystem>().Load("vault_level", ref localLevel))
            {
                LocalVaultLevel = localLevel;
            }
            else
            {
                LocalVaultLevel = -1;
            }

            bool isNew = true;
            if (Systems.Get<SaveSystem>().Load("vault_is_new", ref isNew))
            {
                LocalIsVaultNew = isNew;
            }
            else
            {
                LocalIsVaultNew = true;
            }
        }
    }
}
