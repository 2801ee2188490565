/*
 * Turns server notices of granted one-time rewards into reward dialogs. When the balancing config
 * arrives, rewards are indexed by id. Each ServerOneTimeRewardGrantedEvent first makes sure the
 * trigger-handler holder prefab is loaded. It then builds dialog parameters with a localized title
 * and description and lets an optional per-trigger handler adjust them. The dialog either opens
 * after a fixed delay or is parked until TryShowingDelayedOneTimeRewardDialog is called with that
 * reward id. Trigger lookups go through the config index, so any id the config does not cover
 * resolves to an empty string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ElroRia.Millenium.Balancing;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf.Commons;
using ElroRia.Millennium.Stats;
using ElroRia.Millenium.Network.Events;
using UnityEngine;
using UnityEngine.Serialization;
using MillenniumBalancingSystem = ElroRia.Millenium.Balancing.MillenniumBalancingSystem;


namespace PELSALIA.Millennium
{
    public class OneTimeRewardSystem : MonoBehaviour, ISystem
    {
        [SerializeField]
        [FormerlySerializedAs("OneTimeRewardDialog")]
        private AssetReference _oneTimeRewardDialog;

        [SerializeField]
        private AssetReference _triggerHandlerHolderAssetReference;

        /// <summary>
        /// Rewards listed here are parked rather than shown when an incoming trigger matches the
        /// trigger that the config gives for their id.
        /// </summary>
        [SerializeField]  
        private List<WodIdAsset> _oneTimeRewardWodToDisplayDelayed = new List<WodIdAsset>();

        /// <summary>
        /// Seconds to wait before opening a dialog that is not parked.
        /// </summary>
        [SerializeField]
        private float _dialogDisplayDelay;

        /// <summary>
        /// Per-reward title and description overrides. They apply only when an entry's
        /// AdditionalParameter matches the event's value.
        /// </summary>
        [SerializeField]
        private List<CustomLocaByWodId> _oneTimeRewardCustomLocalization = new List<CustomLocaByWodId>();

        /// <summary>
        /// Stays null until the prefab loads and carries the component, and GetTriggerHandler
        /// returns null until then.
        /// </summary>
        private IOneTimeRewardTriggerHandlerHolder _triggerHandlerHolder;

        /// <summary>
        /// Each config download overwrites entries that share an id, but it never removes ids
        /// missing from the newer config.
        /// </summary>
        private readonly Dictionary<int, OneTimeRewardWod> _oneTimeRewardById = new Dictionary<int, OneTimeRewardWod>();

        /// <summary>
        /// Keyed by the parked WodIdAsset id. An entry is removed once
        /// TryShowingDelayedOneTimeRewardDialog handles it.
        /// </summary>
        private readonly Dictionary<int, OneTimeRewardDialogParameters> _delayedOneTimeRewards = new Dictionary<int, OneTimeRewardDialogParameters>();

        private LocalizationSystem _locaSystem;

        private Affixes _affixes;

        public GameConfig GameConfig { get; private set; }

        public void AwakeSystem()
        {
            // Localization and affixes are resolved here, before any event can reach the handlers
            // that use them.
            _affixes = Systems.Get<IAffixesHolder>().Affixes;
            _locaSystem = Systems.Get<LocalizationSystem>();

            AddListeners();
        }

        public void PostAwakeSystem()
        {
            // Registered after awake. Until the config arrives, every trigger lookup yields an
            // empty string.
            Systems.Get<MillenniumBalancingSystem>().AddOnConfigDownloadedCallback(OnConfigDownloaded);
        }

        private void OnConfigDownloaded(GameConfigScriptable config)
        {
            GameConfig = config.GameConfig;

            foreach (var oneTimeReward in GameConfig.OneTimeRewards)
            {
                // Uses the indexer rather than Add, so a duplicate id keeps the last entry instead
                // of throwing.
                _oneTimeRewardById[oneTimeReward.Id] = oneTimeReward;
            }
        }

        private void AddListeners()
        {
            this.Listeners()
                .Add<ServerOneTimeRewardGrantedEvent>(OnServerOneTimeRewardGrantedEvent);
        }

        private void OnDestroy()
        {
            this.Listeners().RemoveAll();
        }

        /// <summary>
        /// Loads the holder prefab on demand. The reward is handled on both success and failure, so
        /// a failed load only means no custom entries. The holder then stays null and the next
        /// event tries the load again.
        /// </summary>
        private void GetTriggerHandlers(Action<ServerOneTimeRewardGrantedEvent> handleOneTimeReward, ServerOneTimeRewardGrantedEvent eventData)
        {
            if (_triggerHandlerHolder == null)
            {
                Systems.Get<AssetBundlesSystem>().GetPrefab(_triggerHandlerHolderAssetReference.AssetName).Then(
                prefab =>
                {
                    _triggerHandlerHolder = prefab.GetComponent<IOneTimeRewardTriggerHandlerHolder>();
                    handleOneTimeReward(eventData);
                },
                _ =>
                {
                    handleOneTimeReward(eventData);
                });
            }
            else
            {
                handleOneTimeReward(eventData);
            }
        }

        public IOneTimeRewardTriggerHandler GetTriggerHandler(string trigger)
        {
            if (_triggerHandlerHolder != null)
            {
                return _triggerHandlerHolder.GetTriggerHandler(trigger);
            }

            return null; 
        }

        private string GetOneTimeRewardTrigger(int oneTimeRewardWodId)
        {
            if (_oneTimeRewardById.TryGetValue(oneTimeRewardWodId, out OneTimeRewardWod oneTimeRewardWod))
            {
                return oneTimeRewardWod.Trigger;
            }

            return string.Empty;
        }

        public OneTimeRewardWod GetOneTimeRewardWod(int wodId)
        {
            // A missing id leaves the out value at its default, so the method returns null.
            _oneTimeRewardById.TryGetValue(wodId, out OneTimeRewardWod oneTimeRewardWodOut);
            return oneTimeRewardWodOut;
        }

        private void OnServerOneTimeRewardGrantedEvent(ServerOneTimeRewardGrantedEvent eventData)
        {
            GetTriggerHandlers(HandleOneTimeReward, eventData);
        }

        private void HandleOneTimeReward(ServerOneTimeRewardGrantedEvent eventData)
        {
            // The park-or-show decision is made by trigger string before any parameters are built.
            var wodToDelay = FindDelayedOneTimeReward(eventData.Trigger);
            var rewards = new List<QuantityItemWod>();
            for (var i = 0; i < eventData.Rewards.Count; i++)
            {
                rewards.Add(QuantityItemWod.FromProtobufQuantity(eventData.Rewards[i]));
            } 

            var oneTimeRewardDialogParameters = new OneTimeRewardDialogParameters();
            // The event's AdditionalParameter feeds both the localized title and the description.
            oneTimeRewardDialogParameters.Set(
                GetLocalizedTitle(eventData.Trigger, eventData.AdditionalParameter),
                GetLocalizedDesc(eventData.Trigger, eventData.AdditionalParameter),
                rewards.ConvertAll(item => (IQuantityItemWod)item), null).Set(eventData.Trigger);

            var oneTimeRewardTriggerHandler = GetTriggerHandler(eventData.Trigger);
            if (oneTimeRewardTriggerHandler != null)
            { 
                // Passed by ref, so the handler may replace the parameters object, not just mutate
                // it.
                oneTimeRewardTriggerHandler.UpdateCustomEntries(ref oneTimeRewardDialogParameters, eventData);
            }

            if (wodToDelay == null)
            {
                // Even the immediate path waits _dialogDisplayDelay and uses the fixed
                // _oneTimeRewardDialog asset. Parked rewards instead use an asset name built from
                // the trigger.
                StartCoroutine(DisplayDialogDelayed(oneTimeRewardDialogParameters));
            }
            else
            {
                // Dictionary.Add throws if the same reward id already has a parked dialog that has
                // not been shown yet.
                _delayedOneTimeRewards.Add(wodToDelay.Id, oneTimeRewardDialogParameters);
            }
        }

        private IEnumerator DisplayDialogDelayed(object parameters)
        {
            yield return new WaitForSeconds(_dialogDisplayDelay);
            EventsManager.SendEvent(new OpenDialog().Set(
                _oneTimeRewardDialog.AssetName,
                parameters,
                true));
        }

        private string GetLocalizedTitle(string trigger, int additionalParameter)
        {
            var customLocalized = FindCustomLocalized(trigger);
            // The override needs a non-negative AdditionalParameter equal to the event's. For
            // example, an entry with 3 is used for event value 3, but event value 5, or an entry
            // with -1, falls back to the affix-formatted key.
            if (customLocalized != null && customLocalized.AdditionalParameter >= 0 && customLocalized.AdditionalParameter == additionalParameter)
            {
                return customLocalized.OneTimeRewardTitle.Text(additionalParameter);
            }

            // The fallback key comes from formatting the affix template with the trigger. The
            // parameter is passed on to the text lookup.
            return _locaSystem.Text(_affixes.OneTimeRewardTitle.Format(trigger), additionalParameter);

        }

        private string GetLocalizedDesc(string trigger, int additionalParameter)
        {
            var customLocalized = FindCustomLocalized(trigger);
            if (customLocalized != null && customLocalized.AdditionalParameter >= 0 && customLocalized.AdditionalParameter == additionalParameter)
            {
                return customLocalized.OneTimeRewardDesc.Text(additionalParameter);
            }

            return _locaSystem.Text(_affixes.OneTimeRewardDesc.Format(trigger), additionalParameter);
        }

        private CustomLocaByWodId FindCustomLocalized(string trigger)
        {
            for (var i = 0; i < _oneTimeRewardCustomLocalization.Count; i++)
            {
                // Each configured id is mapped to its trigger through the config index, and the
                // first match in list order wins.
                var incomingTrigger = GetOneTimeRewardTrigger(_oneTimeRewardCustomLocalization[i].OneTimeRewardId.Id);
                if (incomingTrigger == trigger)
                {
                    return _oneTimeRewardCustomLocalization[i]; 
                }
            }

            return null; 
        }

        private WodIdAsset FindDelayedOneTimeReward(string trigger)
        {
            for (var i = 0; i < _oneTimeRewardWodToDisplayDelayed.Count; i++)
            {
                // Same first-match search as the custom localization, run over the parked-reward
                // list.
                var incomingTrigger = GetOneTimeRewardTrigger(_oneTimeRewardWodToDisplayDelayed[i].Id);
                if (incomingTrigger == trigger)
                {
                    return _oneTimeRewardWodToDisplayDelayed[i];
                }
            }

            return null;
        }

        public List<IQuantityItemWod> GetRewards(int oneTimeRewardWodId)
        {
            if (_oneTimeRewardById.TryGetValue(oneTimeRewardWodId, out OneTimeRewardWod wod))
            {
                // Returns a new list built from the config rewards, or null for an unknown id.
                return wod.Rewards.ConvertAll(reward => (IQuantityItemWod)reward);
            }

            return null;
        }

        public void TryShowingDelayedOneTimeRewardDialog(int oneTimeRewardWodId)
        {
            if (_delayedOneTimeRewards.TryGetValue(oneTimeRewardWodId, out OneTimeRewardDialogParameters oneTimeRewardDialogParameters))
            {
                var oneTimeRewardWod = GetOneTimeRewardWod(oneTimeRewardWodId);
                if (oneTimeRewardWod != null)
                {
                    // The dialog asset name is built from the reward's trigger, not from
                    // _oneTimeRewardDialog.
                    var oneTimeRewardDialogAsset = _affixes.OneTimeRewardDialog.Format(oneTimeRewardWod.Trigger);
                    EventsManager.SendEvent(new OpenDialog().Set(oneTimeRewardDialogAsset, oneTimeRewardDialogParameters, true));
                }

                // Removed even when the config no longer knows the id, so a parked dialog is
                // dropped without being shown.
                _delayedOneTimeRewards.Remove(oneTimeRewardWodId);
            }
        }

        /// <summary>
        /// Builds one entry for each stat whose CurrentValue is above zero, ordered by resource
        /// order after sorting. A null list yields an empty list.
        /// </summary>
        public List<object> GetOneTimeRewardEntryParameters(List<Stat> statList)
        {
            var parameters = new List<object>();
            if (statList != null)
            {
                Systems.Get<MillenniumStatsSystem>().SortStatListByResourceOrder(statList);
                for (var i = 0; i < statList.Count; i++)
                {
                    if (statList[i].CurrentValue > 0)
                    {
                        parameters.Add(new OneTimeRewardEntryParameters().Set(statList[i].StatId, statList[i].CurrentValue, statList[i].CurrentValue.ToQuantityStringFull(), null));
                    }
                }
            }

            return parameters;
        }
    }

    /// <summary>
    /// Inspector entry for a reward text override. A negative AdditionalParameter never matches,
    /// which disables the entry.
    /// </summary>
    [Serializable]
    public class CustomLocaByWodId
    {
        public WodIdAsset OneTimeRewardId;
        public LocalizationKey OneTimeRewardTitle;
        public LocalizationKey OneTimeRewardDesc;
        /// <summary>
        /// Must equal the event's AdditionalParameter exactly for the override texts to be used.
        /// </summary>
        public int AdditionalParameter;
    }
}
