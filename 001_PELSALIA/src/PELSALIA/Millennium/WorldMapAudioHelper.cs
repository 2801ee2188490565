/*
 * Plays a one-shot spawn sound when an observed region segment update adds or updates an object
 * whose id matches the configured asset id.
 */
using UnityEngine;
using ElroRia.Millenium.WorldMap.Events;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class WorldMapAudioHelper : MonoBehaviour
    {
        [SerializeField] private WodIdAsset _mercBaseUnobtainiumVeinId = default;
        [SerializeField] private AudioAsset _mercBaseUnobtainiumVeinSpawnSound = default;

        private void Awake()
        {
            this.Listeners().Add<ObservedRegionSegmentUpdatedEvent>(OnObservedRegionSegmentUpdatedEvent);
        }

        private void OnDestroy()
        {
            this.Listeners().RemoveAll();
        }

        private void OnObservedRegionSegmentUpdatedEvent(ObservedRegionSegmentUpdatedEvent eventData)
        {
            // A null event or a null object list plays nothing.
            if (eventData != null && eventData.AddedOrUpdatedObjects != null)
            {
                for (int i = 0; i < eventData.AddedOrUpdatedObjects.Count; i++)
                {
                    // Each matching object plays the sound once, so an update with two matches
                    // plays it twice.
                    if (eventData.AddedOrUpdatedObjects[i].WodId == _mercBaseUnobtainiumVeinId.Id)
                    {
                        Systems.Get<DynamicAudioSystem>().Play(_mercBaseUnobtainiumVeinSpawnSound, loop: false, target: null);
                    }
                }
            }
        }
    }
}
