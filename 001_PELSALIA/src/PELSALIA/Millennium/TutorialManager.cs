/*
 * Runs tutorials on request: once the HUD loader is ready, the first-time-experience tutorial is
 * sent as a start event that this component itself handles by cloning the asset and initializing
 * it with an end callback. Finishing the first-time tutorial sends a completion event.
 */
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.Hud.Widgets.HudHeader;
using PELSALIA.Millennium.Events;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class TutorialManager : MonoBehaviour
    {
        [SerializeField]
        private Tutorial _firstTimeExperienceTutorial;

        private Tutorial _activeTutorial;

        private void Awake()
        {
            this.Listeners().Add<StartTutorialEvent>(this.OnStartTutorial);
        }

        private void Start()
        {
            Systems.Get<ReadySystem>().OnReady<HudLoader>(_ =>
            {
                EventsManager.SendEvent(new StartTutorialEvent().Set(this._firstTimeExperienceTutorial));
            });
        }

        private void OnStartTutorial(StartTutorialEvent eventData)
        {
            EventsManager.SendEvent<DisableUiBadgesEvent>(null);
            this._activeTutorial = Instantiate(eventData.Tutorial);
            // OnEndTutorial compares this asset reference, because the cloned instance never
            // equals the serialized tutorial field.
            this._activeTutorial.Definition = eventData.Tutorial;
            this._activeTutorial.InitializeElement(this.OnEndTutorial);
        }

        private void OnEndTutorial()
        {
            if (this._activeTutorial.Definition == this._firstTimeExperienceTutorial)
            {
                EventsManager.SendEvent<CompleteFirstTimeExperienceEvent>(null);
            }

            this._activeTutorial = null;
        }

        private void OnDestroy()
        {
            // The null check covers the case where the ready system is already gone when this
            // object is destroyed.
            if (Systems.Get<ReadySystem>() != null)
            {
                Systems.Get<ReadySystem>().RemoveReady(this);
            }
        }
    }
}
