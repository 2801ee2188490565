/*
 * Sends an event of the type chosen in the asset, with no payload, then ends immediately; asset
 * validation reports the asset as invalid when that event type cannot be resolved.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    [CreateAssetMenu(menuName = "ScriptableObjects/Tutorial/TutorialInstruction/SendEmptyEvent")]
    public class SendEmptyEventTutorialInstruction : TutorialInstruction, IValidateAssetCallbackReceiver
    {
        [SerializeField] private ScriptableGameEventType _eventTypeToSend;

        public override void Begin()
        {
            // Null is passed as the payload, so only the type is set.
            EventsManager.SendEvent(null, _eventTypeToSend.GetEventType());

            End();
        }

        public bool IsAssetValid()
        {
            return _eventTypeToSend.GetEventType() != null;
        }
    }
}
