/*
 * Event carrying the camera view to activate; Set stores it and returns the same instance so calls
 * can chain.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Scripts.Cameras.Events
{
    public class SwapCameraViewEvent : GameEvent
    {
        public CameraViewEnum ActiveCameraView { get; private set; }
        
        public SwapCameraViewEvent Set(CameraViewEnum activeCameraView)
        {
            ActiveCameraView = activeCameraView;

            return this;
        }
    }
}
