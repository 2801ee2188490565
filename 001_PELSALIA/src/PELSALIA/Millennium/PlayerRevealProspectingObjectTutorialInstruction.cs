/*
 * Ends on the first RevealScannedObjectEvent received after Begin, whatever object the event
 * carries.
 */
using ElroRia.Millenium.WorldMap.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    [CreateAssetMenu(menuName = "ScriptableObjects/Tutorial/TutorialInstruction/PlayerRevealProspectingObject")]
    public class PlayerRevealProspectingObjectTutorialInstruction : TutorialInstruction
    {
        public override void Begin()
        {
            EventsManager.AddListener<RevealScannedObjectEvent>(OnRevealScannedObjectEvent, this);
        }

        private void OnRevealScannedObjectEvent(RevealScannedObjectEvent eventData)
        {
            // Removing the listener before End keeps later reveals from calling End again.
            EventsManager.RemoveListener<RevealScannedObjectEvent>(OnRevealScannedObjectEvent);
            End();
        }
    }
}
