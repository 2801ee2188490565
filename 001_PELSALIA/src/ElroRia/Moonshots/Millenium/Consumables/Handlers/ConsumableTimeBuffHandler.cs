/*
 * Handles timed buff consumables: loads the TimedBuffWod table, supplies effect values and text
 * for display, and opens a dialog before activating a buff whose exclusionary group already has a
 * running buff. The handler's primary effect is the buff's duration and its secondary effect is
 * the buff's stat value, so the overrides read the TimedBuffWod fields crosswise and fall back to
 * the opposite base member. Activation itself is left to the base ConsumableHandler; the overrides
 * here only decide whether the dialog comes first.
 */
using System.Collections.Generic;
using PELSALIA.Millennium;
using ElroRia.Millennium.Buffs;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Millenium.Consumables.Metadata;
using ElroRia.Millennium.Stats;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Moonshots.Millenium.Consumables.Handlers
{
    public class ConsumableTimeBuffHandler : ConsumableHandler
    {
        #region Private members

        [SerializeField]
        private AssetReference _sameGroupConsumableActivatedDialog;

        /// <summary>
        /// Keyed by TimedBuffWod.Id; consumables reach it via TargetContentWodId and active buffs
        /// via WodId. Null until SetGameConfig runs.
        /// </summary>
        private Dictionary<int, TimedBuffWod> _timedBuffs;

        #endregion

        #region Public properties

        public override ConsumableType Type { get { return ConsumableType.TimedBuff; } }

        #endregion

        #region ConsumableHandler implementation

        protected override bool HasPrimaryEffectValue { get { return true; } }

        /// <summary>
        /// Returns the buff's duration in seconds; an unknown id falls back to the base secondary
        /// value, keeping the swap consistent.
        /// </summary>
        public override double GetPrimaryEffectValue(int consumableSpecificId)
        {
            TimedBuffWod timedBuff;
            return _timedBuffs.TryGetValue(consumableSpecificId, out timedBuff) ? timedBuff.SecondaryEffect.DurationSeconds : base.GetSecondaryEffectValue(consumableSpecificId);
        }

        protected override string GetPrimaryEffectLocaKey(int consumableSpecificId)
        {
            TimedBuffWod timedBuff;
            return _timedBuffs.TryGetValue(consumableSpecificId, out timedBuff) ? timedBuff.SecondaryEffect.Format() : base.GetSecondaryEffectLocaKey(consumableSpecificId);
        }

        /// <summary>
        /// The section variant uses the buff's section-specific secondary text.
        /// </summary>
        protected override string GetPrimaryEffectLocaKey(int consumableSpecificId, string section)
        {
            TimedBuffWod timedBuff;
            return _timedBuffs.TryGetValue(consumableSpecificId, out timedBuff) ? timedBuff.FormatSecondary(section) : base.GetSecondaryEffectLocaKey(consumableSpecificId, section);
        }

        protected override bool HasSecondaryEffectValue { get { return true; } }

        /// <summary>
        /// Raw stat amount of the buff, e.g. a PrimaryEffect.Value of 10 returns 10 unconverted;
        /// GetDisplaySecondaryEffectValue gives the shown form.
        /// </summary>
        protected override double GetSecondaryEffectValue(int consumableSpecificId)
        {
            TimedBuffWod timedBuff;
            _timedBuffs.TryGetValue(consumableSpecificId, out timedBuff);
            return timedBuff != null ? timedBuff.PrimaryEffect.Value : base.GetPrimaryEffectValue(consumableSpecificId);
        }

        /// <summary>
        /// Passes the raw value and its TargetStatWodId to the stats formatting helper, which
        /// decides how that stat is displayed.
        /// </summary>
        protected override double GetDisplaySecondaryEffectValue(int consumableSpecificId)
        {
            TimedBuffWod timedBuff;
            _timedBuffs.TryGetValue(consumableSpecificId, out timedBuff);
            if (timedBuff != null)
            {
                var statHelper = Systems.Get<MillenniumStatsSystem>().StatFormattingHelper;

                return statHelper.GetDisplayValue(timedBuff.PrimaryEffect.Value, timedBuff.PrimaryEffect.TargetStatWodId);
            }
            return base.GetPrimaryEffectValue(consumableSpecificId);
        }

        protected override string GetSecondaryEffectLocaKey(int consumableSpecificId)
        {
            TimedBuffWod timedBuff;
            return _timedBuffs.TryGetValue(consumableSpecificId, out timedBuff) ? timedBuff.PrimaryEffect.Format() : base.GetPrimaryEffectLocaKey(consumableSpecificId);
        }

        protected override string GetSecondaryEffectLocaKey(int consumableSpecificId, string section)
        {
            TimedBuffWod timedBuff;
            return _timedBuffs.TryGetValue(consumableSpecificId, out timedBuff) ? timedBuff.FormatPrimary(section) : base.GetPrimaryEffectLocaKey(consumableSpecificId, section);
        }

        /// <summary>
        /// For known buffs the comparison key is the targeted stat id.
        /// </summary>
        public override int GetCompareTargetContentId(int consumableSpecificId)
        {
            TimedBuffWod timedBuff;
            return _timedBuffs.TryGetValue(consumableSpecificId, out timedBuff) ? timedBuff.PrimaryEffect.TargetStatWodId : base.GetCompareTargetContentId(consumableSpecificId);
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Builds a fresh table on each call; a repeated Id makes Add throw.
        /// </summary>
        public override void SetGameConfig(ConsumablesMetadata config)
        {
            _timedBuffs = new Dictionary<int, TimedBuffWod>(config.TimedBuffs.Length);
            for (int i = 0; i < config.TimedBuffs.Length; ++i)
            {
                var wod = config.TimedBuffs[i];
                _timedBuffs.Add(wod.Id, wod);
            }
        }

        /// <summary>
        /// Returns the blocking buff, not a flag: the first active, non-expired buff whose
        /// TimedBuffWod shares the exclusionary group of the buff this consumable targets, or null.
        /// Active buffs with no entry in _timedBuffs are skipped.
        /// </summary>
        private TimedBuffWod IsSameGroupTimeBuffActivated(int consumableWodId)
        {
            TimedBuffWod sameGroupTimeBuffActivated = null;

            // The result is used without a null check, so the id must name a known consumable.
            var consumableWod = ConsumablesSystem.GetConsumableByWod(consumableWodId);
            var timedBuffWod = GetTimedBuffById(consumableWod.TargetContentWodId);

            if (timedBuffWod != null)
            {
                var activeBuffs = Systems.Get<MillenniumBuffsSystem>().ActiveBuffs;
                for (int i = 0; i < activeBuffs.Count; ++i)
                {
                    var activeTimeBuff = GetTimedBuffById(activeBuffs[i].WodId);

                    // Example: if the consumable targets a group 2 buff and an active group 2 buff
                    // has expired, that one is skipped and the search goes on.
                    if (activeTimeBuff != null &&
                        activeTimeBuff.ExclusionaryGroup == timedBuffWod.ExclusionaryGroup &&
                        !activeBuffs[i].IsExpired)
                    {
                        sameGroupTimeBuffActivated = activeTimeBuff;
                        break;
                    }
                }
            }

            return sameGroupTimeBuffActivated;
        }

        /// <summary>
        /// Returns the stat value of the timed buff with that id, or 0 when the id is unknown.
        /// </summary>
        public double GetTimeBuffQuantity(int activeTaksId)
        {
            double timeBuffQuantity = 0;

            TimedBuffWod timedBuffWod;
            if (_timedBuffs.TryGetValue(activeTaksId, out timedBuffWod))
            {
                timeBuffQuantity = timedBuffWod.PrimaryEffect.Value;
            }

            return timeBuffQuantity;
        }


        /// <summary>
        /// Null when the id is not a timed buff; callers check for that.
        /// </summary>
        public TimedBuffWod GetTimedBuffById(int wodId)
        {
            TimedBuffWod timedBuff;
            _timedBuffs.TryGetValue(wodId, out timedBuff);
            return timedBuff;
        }

        /// <summary>
        /// If a same-group buff is running, the base purchase moves into the dialog's first
        /// callback and runs only if the dialog invokes it; otherwise it runs directly.
        /// </summary>
        public override void BuyAndUseConsumable(int consumableId, int amount, bool shouldTryForHardCurrency = true)
        {
            var timeBuff = IsSameGroupTimeBuffActivated(consumableId);
            if (timeBuff != null)
            {
                EventsManager.SendEvent(new OpenDialog().Set(_sameGroupConsumableActivatedDialog.AssetName, new DialogParameters(() => { base.BuyAndUseConsumable(consumableId, amount, shouldTryForHardCurrency); }, null, null), false));
            }
            else
            {
                base.BuyAndUseConsumable(consumableId, amount, shouldTryForHardCurrency);
            }
        }

        /// <summary>
        /// Same dialog gate as BuyAndUseConsumable, for consuming an owned item.
        /// </summary>
        public override void UseConsumableFromInventory(int consumableId, int amount)
        {
            var timeBuff = IsSameGroupTimeBuffActivated(consumableId);
            if (timeBuff != null)
            {
                EventsManager.SendEvent(new OpenDialog().Set(_sameGroupConsumableActivatedDialog.AssetName, new DialogParameters(() => { base.UseConsumableFromInventory(consumableId, amount); }, null, null), false));
            }
            else
            {
                base.UseConsumableFromInventory(consumableId, amount);
            }
        }

        /// <summary>
        /// Builds the description key from the consumable's name, localizes it, then fills {0} from
        /// GetLocalizedSecondaryEffectValue and {1} from GetLocalizedPrimaryEffectValue, so the
        /// localized text must use its placeholders in that order.
        /// </summary>
        public override string GetLocalizedDescription(int consumableId)
        {
            var wod = ConsumablesSystem.GetConsumableByWod(consumableId);
            var localizedText = Systems.Get<LocalizationSystem>().Text(Systems.Get<IAffixesHolder>().Affixes.Description.Format(wod.Name));
            return string.Format(localizedText, GetLocalizedSecondaryEffectValue(consumableId), GetLocalizedPrimaryEffectValue(consumableId));
        }

        /// <summary>
        /// Same as the overload above, with section-specific effect text.
        /// </summary>
        public override string GetLocalizedDescription(int consumableId, string section)
        {
            var wod = ConsumablesSystem.GetConsumableByWod(consumableId);
            var localizedText = Systems.Get<LocalizationSystem>().Text(Systems.Get<IAffixesHolder>().Affixes.Description.Format(wod.Name));
            return string.Format(localizedText, GetLocalizedSecondaryEffectValue(consumableId, section), GetLocalizedPrimaryEffectValue(consumableId, section));
        }

        #endregion
    }
}
