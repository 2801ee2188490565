/*
 * Serializable settings for an edge container: the container and moving transforms, a callback
 * taking a bool for the toggle button, and a ShowList flag.
 */
using System;
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    [Serializable]
    public class ScreenEdgeContainerParameters : WidgetParameters
    {
        public Transform ContainerObject;

        public Transform MovingObject; 
        
        public Action<bool> ToggleButtonAction;

        public bool ShowList;
    }
}
