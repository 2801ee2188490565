/*
 * Sends a WorldScrollToBuildingSlotEvent for the configured slot asset and ends right away,
 * without waiting for the scroll to finish.
 */
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.Inputs.World.Events;
using UnityEngine;

namespace PELSALIA.Millennium
{
    [CreateAssetMenu(menuName = "ScriptableObjects/Tutorial/TutorialInstruction/ScrollToBuildingSlot")]
    public class ScrollToBuildingSlotTutorialInstruction : TutorialInstruction
    {
        [SerializeField]
        private WodIdAsset _buildingSlot;

        public override void Begin()
        {
            EventsManager.SendEvent(new WorldScrollToBuildingSlotEvent().Set(_buildingSlot));
            End();
        }
    }
}
