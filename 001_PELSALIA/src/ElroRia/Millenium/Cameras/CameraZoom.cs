/*
 * Holds a zoom level from 0 (nearest) to 1 (farthest) and applies it by setting the target
 * camera's local height between two values and this object's rotation between two euler angles.
 * Zoom input events change the level, and each change calls one registered callback, which
 * CameraMove uses to re-clamp its bounds, and broadcasts CameraZoomUpdatedEvent. Every enable
 * resets the level to its starting value, and game-state changes enable or disable the component.
 */
using System;
using PELSALIA.Millennium;
using ElroRia.Millenium.Inputs.World.Events;
using ElroRia.Moonshots.Shared;
using System.Collections.Generic;
using UnityEngine;

namespace ElroRia.Millenium.Cameras
{
    public class CameraZoom : MonoBehaviour
    {
	    [SerializeField]
	    private Camera _targetCamera;
	    
	    [SerializeField] 
	    private List<GameStateEnum> _cameraGameStates;

	    /// <summary>
	    /// One instance is created in Awake and resent on every update.
	    /// </summary>
	    private CameraZoomUpdatedEvent _cameraZoomUpdatedEvent;
	    private Action _zoomUpdatedListener;

        [SerializeField, Range(0f, 1f)] 
        private float _currentZoom = 1f;
        
        [SerializeField] 
        private float _speed = 16f;

        /// <summary>
        /// Written to the camera's local y at zoom 0, with _farthestZPosition used at zoom 1.
        /// </summary>
        [SerializeField]
        private float _nearestZPosition = 40f;

        [SerializeField]
        private float _farthestZPosition = 120f;

        [SerializeField] 
        private Vector3 _cameraAngleMin = new Vector3(290f, -45f, 0f);
        
        [SerializeField] 
        private Vector3 _cameraAngleMax = new Vector3(310f, -45f, 0f);

        private float _initialZoom = 1f;

        private void Awake()
        {
	        // Created before UpdateZoom, which sends it.
	        _cameraZoomUpdatedEvent = new CameraZoomUpdatedEvent();
	        _initialZoom = _currentZoom;
            UpdateZoom();
            
            // Added in Awake so OnDisable keeps it and a later state change can re-enable the
            // component.
            EventsManager.AddListener<GameStateChangedEvent>(OnChangeGameStateEvent);
        }

        private void OnEnable()
        {
            RestartZoom();
            AddEventListeners();
        }

        private void RestartZoom()
        {
            // Zoom returns to its Awake value on each enable, and UpdateZoom tells listeners.
            _currentZoom = _initialZoom;
            UpdateZoom();
        }

        private void OnDisable()
        {
            RemoveEventListeners();
        }

        private void OnDestroy()
        {
	        EventsManager.RemoveListener<GameStateChangedEvent>(OnChangeGameStateEvent);
            RemoveEventListeners();
        }

        private void AddEventListeners()
        {
            EventsManager.AddListener<WorldInputZoomChangedEvent>(OnWorldInputZoomChangedEvent);
        }

        private void RemoveEventListeners()
        {
            EventsManager.RemoveListener<WorldInputZoomChangedEvent>(OnWorldInputZoomChangedEvent);
        }

	    private void OnChangeGameStateEvent(GameStateChangedEvent eventData)
	    {
		    var shouldMove = false;
		    for (var i = 0; i < _cameraGameStates.Count; i++)
		    {
			    if (eventData.ActiveGameState == _cameraGameStates[i])
			    {
				    shouldMove = true;
			    }
		    }

		    enabled = shouldMove;
	    }

        private void OnWorldInputZoomChangedEvent(WorldInputZoomChangedEvent eventData)
        {
            // Positive deltas zoom in: delta 1, speed 16 and deltaTime 0.02 lower the level by
            // 0.32 before it is clamped to 0..1.
            _currentZoom -= eventData.ZoomDelta * _speed * Time.deltaTime;
            _currentZoom = Mathf.Clamp01(_currentZoom);
            UpdateZoom();
        }

        private void UpdateZoom()
        {
            Move();
            Rotate();
            // Listeners run after Move and Rotate, once the camera has already moved and turned.
            _zoomUpdatedListener?.Invoke();
            EventsManager.SendEvent(_cameraZoomUpdatedEvent);
        }

        private void Move()
        {
            if (_targetCamera != null)
            {
	            var position = _targetCamera.transform.localPosition;

	            // Zoom 0.25 with 40 and 120 gives 0.75 * 40 + 0.25 * 120 = 60; x and z stay as
	            // they were.
	            position.y = (1f - _currentZoom) * _nearestZPosition + _currentZoom * _farthestZPosition;

	            _targetCamera.transform.localPosition = position;
            }
        }

        private void Rotate()
        {
            // Turns this object, not the target camera, blending each euler component linearly;
            // zoom 0.5 gives (300, -45, 0).
            transform.localEulerAngles = (1f - _currentZoom) * _cameraAngleMin + _currentZoom * _cameraAngleMax;
        }

        public float GetCurrentZoomLevel()
        {
	        return _currentZoom;
        }
	    
	    public void AddOnZoomUpdatedListener(Action zoomUpdatedListener)
	    {
			// Replaces any earlier listener; null clears it.
			_zoomUpdatedListener = zoomUpdatedListener;
	    }
    }
}
