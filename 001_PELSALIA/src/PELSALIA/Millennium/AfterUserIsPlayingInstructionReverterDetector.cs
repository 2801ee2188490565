/*
 * Two-stage listener: from Awake it waits for the activation event type, then switches to
 * listening for the revert event type; the first revert sends a
 * RevertTutorialInstructionsAfterUserIsPlayingEvent and destroys this GameObject. Revert events
 * that arrive before activation are not heard.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
  public class AfterUserIsPlayingInstructionReverterDetector : MonoBehaviour, IValidateAssetCallbackReceiver
  {
    [SerializeField][Tooltip("When this event is received, we will be able to listen to the revert event")] 
    private ScriptableGameEventType _activateWhenEventTriggered;
    [SerializeField][Tooltip("Event that will revert and remove this object. Will only read the event once activation has been received")] 
    private ScriptableGameEventType _revertWhenEventTriggered;

    private void Awake()
    {
      AddListeners();
    }

    private void OnDestroy()
    {
      RemoveListeners();
    }

    private void AddListeners()
    {
      EventsManager.AddTypedListener(_activateWhenEventTriggered.GetEventType(), OnActivationEventReceived);
    }

    private void RemoveListeners()
    {
      // Both listeners are removed because OnDestroy may run in either stage.
      EventsManager.RemoveTypedListener(_activateWhenEventTriggered.GetEventType(), OnActivationEventReceived);
      EventsManager.RemoveTypedListener(_revertWhenEventTriggered.GetEventType(), OnRevertEventReceived);
    }

    private void OnActivationEventReceived(IGameEvent eventData)
    {
      // Activation is handled once: this listener removes itself before subscribing to the revert
      // event.
      EventsManager.RemoveTypedListener(_activateWhenEventTriggered.GetEventType(), OnActivationEventReceived);
      EventsManager.AddTypedListener(_revertWhenEventTriggered.GetEventType(), OnRevertEventReceived);
    }

    private void OnRevertEventReceived(IGameEvent eventData)
    {
      // The listener is removed first, so the revert is sent at most once.
      EventsManager.RemoveTypedListener(_revertWhenEventTriggered.GetEventType(), OnRevertEventReceived);
      EventsManager.SendEvent<RevertTutorialInstructionsAfterUserIsPlayingEvent>(null);
      Destroy(this.gameObject);
    }

    /// <summary>
    /// Both assets and the event types they return must be non-null, since Awake and OnDestroy
    /// dereference them.
    /// </summary>
    public bool IsAssetValid()
    {
      bool isValid =
        _activateWhenEventTriggered != null
        && _activateWhenEventTriggered.GetEventType() != null
        && _revertWhenEventTriggered != null
        && _revertWhenEventTriggered.GetEventType() != null;

      return isValid;
    }
  }
}
