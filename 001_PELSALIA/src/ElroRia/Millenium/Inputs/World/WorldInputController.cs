/*
 * Abstract base for the world input controllers. From Start until OnDestroy it listens for
 * WorldInputsEnabledEvent and WorldInputsDisabledEvent and flips the component's enabled flag,
 * which stops or resumes Unity calling the subclass's Update. Subclasses extend AddEventListeners
 * and RemoveEventListeners and must call the base versions.
 */
using ElroRia.Millenium.Inputs.World.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Inputs.World
{
    public abstract class WorldInputController : MonoBehaviour
    {
        private void Start()
        {
            // Listeners are added in Start rather than OnEnable, so a disabled controller still
            // hears the enable event.
            AddEventListeners();
        }

        protected virtual void OnWorldInputsEnabledEvent(WorldInputsEnabledEvent eventData)
        {
            enabled = true;
        }

        protected virtual void OnWorldInputsDisabledEvent(WorldInputsDisabledEvent eventData)
        {
            enabled = false;
        }

        protected virtual void AddEventListeners()
        {
            EventsManager.AddListener<WorldInputsEnabledEvent>(OnWorldInputsEnabledEvent);
            EventsManager.AddListener<WorldInputsDisabledEvent>(OnWorldInputsDisabledEvent);
        }

        protected virtual void RemoveEventListeners()
        {
            EventsManager.RemoveListener<WorldInputsEnabledEvent>(OnWorldInputsEnabledEvent);
            EventsManager.RemoveListener<WorldInputsDisabledEvent>(OnWorldInputsDisabledEvent);
        }

        private void OnDestroy()
        {
            RemoveEventListeners();
        }
    }
}
