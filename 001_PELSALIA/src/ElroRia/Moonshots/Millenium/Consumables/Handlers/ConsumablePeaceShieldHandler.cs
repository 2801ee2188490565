/*
 * Manages peace shield consumables: it loads shield definitions from the config, derives whether a
 * shield is active and how long it has left from the buffs system's shield expiration time, and
 * stores the total duration the server reports. Each server duration update is rebroadcast as a
 * PeaceShieldUpdateEvent, which this handler also listens to so it can post an expiry notification
 * when the shield goes from active to inactive. Buying or using a shield while one is already
 * active first opens a confirmation dialog and hands it the activation instead of running it
 * directly.
 */
using System;
using System.Collections.Generic;
using PELSALIA.Millennium;
using ElroRia.Millenium.BoostOverviewScreen.BoostOverview;
using BoostOverview = ElroRia.Millenium.BoostOverviewScreen.BoostOverview;
using ElroRia.Millenium.BoostOverviewScreen.BoostProgressBar;
using ElroRia.Millennium.Buffs;
using ElroRia.Millenium.Consumables.Metadata;
using ElroRia.Moonshots.Millenium.Consumables.Events;
using ElroRia.Moonshots.Millenium.Consumables.Metadata;
using ElroRia.Moonshots.Millenium.Notifications;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Moonshots.Millenium.Consumables.Handlers
{
    /// <summary>
    /// The <see cref="ConsumablePeaceShieldHandler"/> is a specific handler for peace shield consumables.
    /// </summary>
    public class ConsumablePeaceShieldHandler : ConsumableHandler
    {
        [SerializeField] AssetReference _peaceShieldConfirmationDialog;
        /// <summary>
        /// Filled by SetGameConfig and keyed by shield wod id; the effect overrides and
        /// GetPeaceShieldWodById read from it.
        /// </summary>
        Dictionary<int, BasePeaceShieldWod> _basePeaceShields;

        /// <summary>
        /// The IsActive value from the last PeaceShieldUpdateEvent; it starts false, so an inactive
        /// first report sends no notification.
        /// </summary>
        bool _wasActive;

        [SerializeField] string _peaceShieldIcon = "consumable_coreicon011";

        public override void SetGameConfig(ConsumablesMetadata config)
        {
            _basePeaceShields = new Dictionary<int, BasePeaceShieldWod>(config.PeaceShields.Length);
            for (int i = 0; i < config.PeaceShields.Length; i++)
            {
                var peaceShieldWod = config.PeaceShields[i];
                _basePeaceShields.Add(peaceShieldWod.Id, peaceShieldWod);
            }
        }

        /// <summary>Indicates if the shield is currently active.</summary>
        public bool IsActive => TimeLeft > 0L; 

        /// <summary>Returns the amount of time left, in seconds, until the shield expires.</summary>
        public long TimeLeft => (long) Mathf.Max((int) (ExpirationTime - DateTime.Now).TotalSeconds, 0);

        /// <summary>
        /// Set from ServerUpdatedShieldDurationEvent; the progress bar divides the remaining time
        /// by it.
        /// </summary>
        public long Duration { get; private set; }

        /// <summary>
        /// IsActive and TimeLeft are both derived from this value by comparing it with
        /// DateTime.Now; an expiration time in the past gives a TimeLeft of 0 and an IsActive of
        /// false.
        /// </summary>
        public DateTime ExpirationTime => Systems.Get<MillenniumBuffsSystem>().ShieldExpirationTime;

        public override void AddListeners()
        {
            EventsManager.AddListener<ServerUpdatedShieldDurationEvent>(OnServerUpdatePeaceShieldEvent);
            EventsManager.AddListener<PeaceShieldUpdateEvent>(OnPeaceShieldUpdateEvent);
            base.AddListeners();
        }

        public override void RemoveListeners()
        {
            EventsManager.RemoveListener<ServerUpdatedShieldDurationEvent>(OnServerUpdatePeaceShieldEvent);
            EventsManager.RemoveListener<PeaceShieldUpdateEvent>(OnPeaceShieldUpdateEvent);
            base.RemoveListeners();
        }

        void OnPeaceShieldUpdateEvent(PeaceShieldUpdateEvent eventData)
        {
            // Notifies only on the change from active to inactive, so repeated inactive updates do
            // not repeat the expiry notification.
            if (!eventData.IsActive && _wasActive)
            {
                EventsManager.SendEvent(new NotificationEvent(_peaceShieldIcon, ConsumablesSystem.NotificationConsumablePeaceShieldExpired.Id));
            }

            _wasActive = eventData.IsActive;
        }

        public void OnServerUpdatePeaceShieldEvent(ServerUpdatedShieldDurationEvent eventData)
        {
            // IsActive is computed from the buffs system's expiration time, not from the event,
            // and Duration is assigned only after the update event is sent.
            EventsManager.SendEvent(new PeaceShieldUpdateEvent { IsActive = IsActive });
            Duration = eventData.ShieldDurationSeconds;
        }

        public override ConsumableType Type => ConsumableType.BasePeaceShields;

        protected override bool HasPrimaryEffectValue => true;

        public override double GetPrimaryEffectValue(int consumableSpecificId) => _basePeaceShields.TryGetValue(consumableSpecificId, out BasePeaceShieldWod result) ? result.PrimaryEffect.DurationSeconds : base.GetPrimaryEffectValue(consumableSpecificId);

        protected override string GetPrimaryEffectLocaKey(int consumableSpecificId) => _basePeaceShields.TryGetValue(consumableSpecificId, out BasePeaceShieldWod result) ? result.PrimaryEffect.Format() : base.GetPrimaryEffectLocaKey(consumableSpecificId);

        protected override string GetPrimaryEffectLocaKey(int consumableSpecificId, string section) => _basePeaceShields.TryGetValue(consumableSpecificId, out BasePeaceShieldWod result) ? result.Format(section) : base.GetPrimaryEffectLocaKey(consumableSpecificId, section);

        public BasePeaceShieldWod GetPeaceShieldWodById(int wodId)
        {
            _basePeaceShields.TryGetValue(wodId, out BasePeaceShieldWod result);
            return result;
        }

        public void SetupPeaceShieldProgressBar(int basePeaceShieldId, BoostProgressBar boostProgressBar)
        {
            var marchSystem = Systems.Get<MarchSystem>();
            if (IsActive)
            {
                var timeLeft = TimeLeft;
                float totalDuration = Duration;
                // Raises a duration below one second to 1, so the division is never by zero; for
                // example, 300 seconds left of a 600-second shield fills the bar to 0.5.
                totalDuration = Mathf.Clamp(totalDuration, 1f, totalDuration);
                boostProgressBar.SetBoostProgressBarState(BoostOverview.BoostEntryState.ACTIVE, timeLeft, timeLeft / totalDuration);
            }
            else
            {
                // When no shield is active, the bar shows as not applicable while the player has
                // any aggressive march, and as inactive otherwise.
                var disableBecauseOfAM = marchSystem.CountMarchesThatMatch(march => marchSystem.IsPlayerMarch(march) && marchSystem.IsMarchAggressive(march)) > 0;
                boostProgressBar.SetBoostProgressBarState(disableBecauseOfAM ? BoostOverview.BoostEntryState.NONAPPLICABLE : BoostOverview.BoostEntryState.INACTIVE, 0, 0);
            }
        }

        public override void BuyAndUseConsumable(int consumableId, int amount, bool shouldTryForHardCurrency = true)
        {
            // Buys exactly one consumable and then activates it, ignoring amount and the
            // hard-currency flag; the purchase event is sent before the activation event.
            Action buyAndUseAction = () =>
            {
                EventsManager.SendEvent(new PurchaseConsumablesEvent().Set(consumableId, 1, ConsumablesSystem.PlayerStoreId));                
                EventsManager.SendEvent(new ActivatePeaceShieldEvent().Set(consumableId));
            };

            // An active shield is not replaced directly; the action is handed to the confirmation
            // dialog instead of being run here.
            if (IsActive)
            {
                EventsManager.SendEvent(new OpenDialog().Set(_peaceShieldConfirmationDialog.AssetName, new TeleportConfirmationDialogParameters(buyAndUseAction, null, false)));
            }
            else
            {
                buyAndUseAction.Invoke();
            }
        }

        public override void UseConsumableFromInventory(int consumableId, int amount)
        {
            // Same confirmation rule as buying, but only the activation event is sent, because the
            // consumable is already owned.
            if (IsActive)
            {
                EventsManager.SendEvent(new OpenDialog().Set(_peaceShieldConfirmationDialog.AssetName, new TeleportConfirmationDialogParameters(() =>
                {
                    EventsManager.SendEvent(new ActivatePeaceShieldEvent().Set(consumableId));
                }, null, true)));
            }
            else
            {
                EventsManager.SendEvent(new ActivatePeaceShieldEvent().Set(consumableId));
            }
        }
    }
}
