/*
 * Plays a configured sound whenever one of the listed game events fires. On Start, each mapping's
 * trigger string is resolved to a Type, and a closure holding that mapping's index is registered
 * with EventsManager. The same closures are kept in a per-type dictionary so that OnDestroy can
 * remove each one. ActivateTrigger looks the mapping up by index, so the list must not be
 * reordered or shortened after Start.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Audio
{
    public class AudioEventMappingManager : MonoBehaviour
    {
        public List<AudioEventMapping> EventMappingsList;

        private DynamicAudioSystem _dynamicAudioSystem;
        private Dictionary<Type, Action<IGameEvent>> _registeredEvents = new Dictionary<Type, Action<IGameEvent>>();

        private void Start()
        {
            _dynamicAudioSystem = Systems.Get<DynamicAudioSystem>();

            for (int i = 0; i < EventMappingsList.Count; i++)
            {
                // Type.GetType only resolves types outside the calling assembly and mscorlib when
                // given an assembly-qualified name.
                Type eventType = CodeContract.RequireNotNull(Type.GetType(EventMappingsList[i].EventTrigger));
                // A for-loop variable is shared by every closure, so the index is copied here.
                // Without the copy, every action would read the final count and index past the
                // list.
                int id = i;

                Action<IGameEvent> action = (gameEvent) =>
                {
                    this.ActivateTrigger(gameEvent, id);
                };

                // Keyed by event type, so two mappings with the same trigger are combined into one
                // multicast entry in the dictionary, and each is added as its own listener.
                Action<IGameEvent> existing;
                _registeredEvents.TryGetValue(eventType, out existing);
                _registeredEvents[eventType] = existing + action;
                EventsManager.AddTypedListener(eventType, action);
            }
        }

        private void OnDestroy()
        {
            foreach (KeyValuePair<Type, Action<IGameEvent>> registeredEvent in _registeredEvents)
            {
                // Splits the combined multicast back into the single actions, because each one was
                // registered as a separate listener.
                foreach (Delegate single in registeredEvent.Value.GetInvocationList())
                {
                    EventsManager.RemoveTypedListener(registeredEvent.Key, (Action<IGameEvent>)single);
                }
            }

            _registeredEvents.Clear();
        }

        private void ActivateTrigger(IGameEvent eventData, int id)
        {
            _dynamicAudioSystem.Play(EventMappingsList[id].SoundToPlay, loop: false, target: null);
        }
    }
}
