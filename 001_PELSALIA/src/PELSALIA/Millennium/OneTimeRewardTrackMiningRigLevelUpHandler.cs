/*
 * Handles a one-time reward tied to a mining rig level. On confirmation, if the current mining
 * rig's WOD id equals the configured one, it raises MiningRigLevelUpEvent with that building's
 * level. UpdateCustomEntries treats the server event's additional numbers as slot group ids and
 * sums their slot counts into one unlocked-slots entry. It also puts the buildings unlocked at the
 * reward's minimum mining rig level ahead of the existing rewards.
 */
using System.Collections.Generic;
using ElroRia.Millenium.Network.Events;
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.Alliance.Metadata;
using ElroRia.Millenium.Balancing;
using ElroRia.Millenium.Buildings;
using ElroRia.Moonshots.Millenium.Buildings.Events;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class OneTimeRewardTrackMiningRigLevelUpHandler : MonoBehaviour, IOneTimeRewardTriggerHandler {
        [SerializeField] 
        private string _trigger;
        
        [SerializeField] 
        private WodIdAsset _checkedMiningRigLevelWodId;
        

        [SerializeField]
        private Widget _unlockedSlotsEntry;

        [SerializeField]
        private LocalizationKey _amountKey;

        [SerializeField]
        private LocalizationKey _unlockedKey;

        [SerializeField]
        private LocalizationKey _slotKey;

        public string Trigger => _trigger;

        public void OnAffirmativePressed(OneTimeRewardDialogParameters parameters) {
            MillenniumBuildingSystem buildingSystem = Systems.Get<MillenniumBuildingSystem>();
            int buildingId = buildingSystem.GetCurrentMiningRigWodId();
            if (buildingId == _checkedMiningRigLevelWodId.Id) {
                IBuildingWod buildingWod = buildingSystem.GetBuildingWod(_checkedMiningRigLevelWodId.Id);
                EventsManager.SendEvent(new MiningRigLevelUpEvent().Set(buildingWod.Level));
            }
        }

        public void OnNegativePressed(OneTimeRewardDialogParameters model) {
            
        }

        public void UpdateCustomEntries(ref OneTimeRewardDialogParameters parameters, ServerOneTimeRewardGrantedEvent eventData) {
            // Always replaces earlier custom entries, so an event without additional numbers
            // leaves the list empty.
            parameters.CustomEntries = new List<OneTimeRewardCustomEntry>();
            
            if(eventData.AdditionalNumbers != null && eventData.AdditionalNumbers.Count > 0){
                int totalUnlockedSlots = 0;
                GameConfig gameConfig = Systems.Get<MillenniumBalancingSystem>().Config.GameConfig;
                // Example: numbers [3, 7], where group 3 has 2 slots and group 7 has 4, give 6. An
                // id matching no group adds nothing, and a repeated id is counted each time.
                for (int i = 0; i < eventData.AdditionalNumbers.Count; i++)
                {
                    for (int j = 0; j < gameConfig.MainBaseSlotsGroups.Length; j++)
                    {
                        if (eventData.AdditionalNumbers[i] == gameConfig.MainBaseSlotsGroups[j].Id)
                        {
                            totalUnlockedSlots += (gameConfig.MainBaseSlotsGroups[j].Slots.Length );
                            // Stops at the first group whose id matches.
                            break;
                        }
                    }
                }
                
                // Added even when the total is 0 because no number matched a group.
                parameters.CustomEntries.Add(new OneTimeRewardCustomEntry {
                    Prefab = _unlockedSlotsEntry,
                    Parameters = new CustomOneTimeRewardEntryParameters {
                        CustomDescription = _unlockedKey.Text(_slotKey.Text()),
	                    Amount = totalUnlockedSlots,
                        AmountLocalizedText = _amountKey.Text(totalUnlockedSlots)
                    }
                });
            }
            
            OneTimeRewardWod oneTimeRewardWod = Systems.Get<OneTimeRewardSystem>().GetOneTimeRewardWod(eventData.OneTimeRewardId);
            if (oneTimeRewardWod != null && oneTimeRewardWod.MiningRigLevel != null) {
                MillenniumBuildingSystem buildingSystem = Systems.Get<MillenniumBuildingSystem>();
                // Uses the lower bound of the reward's mining rig level range.
                int level = oneTimeRewardWod.MiningRigLevel.MinimumInclusive;
                List<int> unlockedBuildings = buildingSystem.GetBuildingsUnlockedAtMiningRigLevelUp(level);

                // Unlocked buildings come first, followed by the rewards already in the
                // parameters; 0 is passed as each building's second argument.
                List<IQuantityItemWod> quantityItemWods =
                    unlockedBuildings.ConvertAll<IQuantityItemWod>(delegate(int buildingId) {
                        return new QuantityItemByTypeWod(buildingId, 0);
                    });
                quantityItemWods.AddRange(parameters.Rewards);
                parameters.Rewards = quantityItemWods;
            }
        }
    }
}
