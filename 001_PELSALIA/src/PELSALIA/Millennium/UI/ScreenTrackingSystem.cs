/*
 * Tracks whether any screen is open by setting a flag on the FirstScreenOpened and
 * LastScreenClosed events. The listeners are added in PostAwakeSystem, so until then
 * IsAnyScreenOpen reports false. The field is serialized read-only so it can be inspected.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium.UI
{
    public class ScreenTrackingSystem : MonoBehaviour, IScreenTrackingSystem
    {
        [SerializeField]
        [ReadOnly] 
        private bool _isScreenOpen;
        
        public bool IsAnyScreenOpen() => _isScreenOpen;

        public void AwakeSystem()
        {
        }

        public void PostAwakeSystem()
        {
            EventsManager.AddListener<FirstScreenOpened>(OnFirstScreenOpened);
            EventsManager.AddListener<LastScreenClosed>(OnLastScreenClosed);
        }
        
        private void OnLastScreenClosed(LastScreenClosed eventData)
        {
            _isScreenOpen = false;
        }

        private void OnFirstScreenOpened(FirstScreenOpened eventData)
        {
            _isScreenOpen = true;
        }
    }
}
