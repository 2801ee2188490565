/*
 * Ends on the first ConstructBuildingEvent received after Begin, whatever building the event
 * names.
 */
using ElroRia.Moonshots.Millenium.Buildings.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    [CreateAssetMenu(menuName = "ScriptableObjects/Tutorial/TutorialInstruction/PlayerStartBuilding")]
    public class PlayerStartBuildingTutorialInstruction : TutorialInstruction
    {
        public override void Begin()
        {
            EventsManager.AddListener<ConstructBuildingEvent>(OnConstructBuildingEvent, this);
        }

        private void OnConstructBuildingEvent(ConstructBuildingEvent eventData)
        {
            // Removing the listener before End keeps later constructions from calling End again.
            EventsManager.RemoveListener<ConstructBuildingEvent>(OnConstructBuildingEvent);
            End();
        }
    }
}
