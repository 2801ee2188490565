/*
 * Handles the one-time reward tied to a mining rig level-up, using values set in the inspector.
 * When the dialog is filled, UpdateCustomEntries adds a row counting the slots unlocked by the
 * granted slot groups. It also puts the buildings unlocked at the target rig level ahead of the
 * existing rewards. When the dialog is confirmed at the checked rig level with no starter pack
 * active, the handler queries offers and, if a starter pack is active once the offers update,
 * sends the shop interstitial event.
 */
namespace PELSALIA.Millennium {
  using ElroRia.Moonshots.Millenium.Buildings.Events;
  using ElroRia.Moonshots.Millenium.Payments.Events;
  using ElroRia.Moonshots.Shared;
  using System.Collections.Generic;
  using ElroRia.Millenium.Alliance.Metadata;
  using ElroRia.Millenium.Buildings;
  using ElroRia.Millenium.Balancing;

  public class OneTimeRewardMiningRigLevelUpHandler : UnityEngine.MonoBehaviour, IOneTimeRewardTriggerHandler {
    [UnityEngine.SerializeField] string _trigger;
    [UnityEngine.SerializeField] WodIdAsset _checkedMiningRigLevelWodId;
    [UnityEngine.SerializeField] Widget _unlockedSlotsEntry;
    [UnityEngine.SerializeField] LocalizationKey _amountKey;
    [UnityEngine.SerializeField] LocalizationKey _unlockedKey;
    [UnityEngine.SerializeField] LocalizationKey _slotKey;
    [UnityEngine.SerializeField] UnityEngine.Sprite _slotSprite;

    public string Trigger {
      get {
        return _trigger;
      }
    }

    public void OnAffirmativePressed(OneTimeRewardDialogParameters parameters) {
      MillenniumBuildingSystem buildingSystem = Systems.Get<MillenniumBuildingSystem>();
      int miningRigWodId = buildingSystem.GetCurrentMiningRigWodId();

      if (miningRigWodId == _checkedMiningRigLevelWodId.Id && !Systems.Get<MillenniumPaymentsSystem>().IsStarterPackActive) {
        // The listener is added before the query is sent, so a reply delivered while the query is
        // being sent is still caught.
        EventsManager.AddListener<OffersUpdatedEvent>(OnRetrieveNewOffers);
        EventsManager.SendEvent<OffersAvailableQueryEvent>();

        var miningRigWod = buildingSystem.GetBuildingWod(_checkedMiningRigLevelWodId.Id);
        EventsManager.SendEvent(new MiningRigLevelUpEvent().Set(miningRigWod.Level));
      }
    }

    void OnRetrieveNewOffers(OffersUpdatedEvent offersUpdatedEvent) {
      // Removes itself first, so only the first offers update after the query is handled.
      EventsManager.RemoveListener<OffersUpdatedEvent>(OnRetrieveNewOffers);

      if (Systems.Get<MillenniumPaymentsSystem>().IsStarterPackActive) {
        EventsManager.SendEvent<ShowShopInterstitialEvent>();
      }
    }

    public void OnNegativePressed(OneTimeRewardDialogParameters model) { }

    public void UpdateCustomEntries(ref OneTimeRewardDialogParameters parameters, ElroRia.Millenium.Network.Events.ServerOneTimeRewardGrantedEvent eventData) {
      // A fresh list replaces any custom entries already present, so each call starts over.
      parameters.CustomEntries = new List<OneTimeRewardCustomEntry>();

      if (eventData.AdditionalNumbers != null && eventData.AdditionalNumbers.Count > 0) {
        int numberOfUnlockedSlots = 0;
        var gameConfig = Systems.Get<MillenniumBalancingSystem>().Config.GameConfig;
        // Each additional number is matched to the first slot group with that Id and adds that
        // group's slot count; unmatched numbers add nothing, and a repeated number counts again.
        // With numbers 3 and 7 and groups 3 (2 slots) and 7 (4 slots), the count is 6.
        for (int i = 0; i < eventData.AdditionalNumbers.Count; ++i) {
          for (int j = 0; j < gameConfig.MainBaseSlotsGroups.Length; ++j) {
            if (eventData.AdditionalNumbers[i] == gameConfig.MainBaseSlotsGroups[j].Id) {
              numberOfUnlockedSlots += gameConfig.MainBaseSlotsGroups[j].Slots.Length;
              break;
            }
          }
        }
        parameters.CustomEntries.Add(new OneTimeRewardCustomEntry {
          Prefab = _unlockedSlotsEntry,
          Parameters = new CustomOneTimeRewardEntryParameters {
            Amount = numberOfUnlockedSlots,
            CustomAmount = _amountKey.Text(numberOfUnlockedSlots),
            CustomDescription = _unlockedKey.Text(_slotKey.Text()),
            CustomIcon = _slotSprite.name
          }
        });
      }

      var oneTimeRewardWod = Systems.Get<OneTimeRewardSystem>().GetOneTimeRewardWod(eventData.OneTimeRewardId);
      if (oneTimeRewardWod != null && oneTimeRewardWod.MiningRigLevel != null) {
          var buildingSystem = Systems.Get<MillenniumBuildingSystem>();
          // The lower bound of the reward's rig level range is taken as the level being reached.
          int upgradeTargetLevel = oneTimeRewardWod.MiningRigLevel.MinimumInclusive;

          List<int> unlockedBuildings = buildingSystem.GetBuildingsUnlockedAtMiningRigLevelUp(upgradeTargetLevel);
          // Unlocked buildings become quantity-0 reward items placed before the existing rewards;
          // parameters.Rewards must be non-null here, since AddRange throws on null.
          List<IQuantityItemWod> rewards = unlockedBuildings.ConvertAll(buildingId => new QuantityItemByTypeWod(buildingId, 0) as IQuantityItemWod);
          rewards.AddRange(parameters.Rewards);
          parameters.Rewards = rewards;
      }
    }
  }
}
