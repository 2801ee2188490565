/*
 * Shows and hides pooled world map markers, with one template per Attribution, and drives a shared
 * flashing value. ShowDisplay places a pooled object, sets its text, passes this manager to its
 * timer display and records the object under a caller-chosen id, so the GetDisplayComponent and
 * HideDisplay overloads can later find or recycle it. UpdateManager runs whatever _updateAction
 * holds, and WaitForSeconds and UpdateFlashingStep keep swapping that delegate.
 */
using PELSALIA.Millennium;
using System;
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.WorldMap;
using ElroRia.Millenium.WorldMap.HUD;
using UnityEngine;

namespace ElroRia.Millenium.Scripts.WorldMap.Materials
{
    public class WorldMapDisplayManager : MoonshotsMonoBehaviour
    {
        /// <summary>
        /// Rises and falls in steps of 0.1, turning around once it reaches 1 or 0.
        /// </summary>
        public float FlashingStep
        {
            get { return _flashingStep; }
        }

        #region Unity Methods

        /// <summary>
        /// Each Attribution list starts with its serialized template at index 0, from which
        /// ShowDisplay takes new objects. ShowDisplay ignores any attribution not added here.
        /// </summary>
        protected void Awake()
        {
            _managedDisplays[Attribution.Own] = new List<WorldMapDisplay> { _ownDisplay };
            _managedDisplays[Attribution.Enemy] = new List<WorldMapDisplay> { _enemyDisplay };
            _managedDisplays[Attribution.Ally] = new List<WorldMapDisplay> { _allyDisplay };
            _managedDisplays[Attribution.Outlander] = new List<WorldMapDisplay> { _outlanderDisplay };
            _managedDisplays[Attribution.Unknown] = new List<WorldMapDisplay> { _unknownDisplay };
            _managedDisplays[Attribution.Mercenary] = new List<WorldMapDisplay> { _mercenaryDisplay };
            _managedDisplays[Attribution.Vein] = new List<WorldMapDisplay> { _veinDisplay };
            
            Systems.Get<WorldMapSystem>().DisplayManager = this;
            this.Listeners().Add<GameStateChangedEvent>(OnChangeGameStateEvent);
        }
		protected void OnDestroy()
        {
            UpdatesManager.RemoveUpdate(UpdateManager);
            this.Listeners().RemoveAll();
        }

        #endregion

        #region Public Methods

        public void ShowDisplay(string text, string id, Attribution attribution, WorldMapCoordinates coordinates)
        {
            var position = Systems.Get<WorldMapSystem>().GetGlobalPositionInt(coordinates);
            ShowDisplay(text, id, attribution, position);
        }

        public void ShowDisplay(string text, string id, Attribution attribution, Vector3 position)
        {
            if (!_managedDisplays.ContainsKey(attribution))
                return;

            GameObject poolObject = null;
            var pool = _managedDisplays[attribution];

            // Looks for an active display of this attribution already at the target position.
            // Unity's Vector3 equality tolerates tiny differences, and if several displays match,
            // the last one is reused.
            for (var index = 0; index < pool.Count; index++)
            {
                var worldMapDisplay = pool[index];

                if (worldMapDisplay.transform.position == position && worldMapDisplay.gameObject.activeSelf)
                    poolObject = worldMapDisplay.gameObject;
            }

            if (poolObject == null)
            {
                // With no match, it takes an object from the pool of the index 0 template. The
                // component is added to the list only if it is new, so later searches can find it.
                poolObject = pool[0].gameObject.GetPoolObject();
                var pooledDisplay = poolObject.GetComponent<WorldMapDisplay>();
                if (!pool.Contains(pooledDisplay))
                    pool.Add(pooledDisplay);
            }

            poolObject.transform.position = position;

            var mapDisplay = poolObject.GetComponent<WorldMapDisplay>();
            var textDisplay = mapDisplay.TextDisplay;
            if (textDisplay != null)
                textDisplay.SetText(text);

            var timerDisplay = mapDisplay.TimerDisplay;
            if (timerDisplay != null)
                timerDisplay.SetManager(this);

            // Creates the id's list on first use; one id can own several objects at different
            // positions.
            if (!_instances.ContainsKey(id))
                _instances.Add(id, new List<GameObject>());

            _instances[id].Add(poolObject);
        }

        public T GetDisplayComponent<T>(string id) where T : MonoBehaviour
        {
            // Returns the component from the first object recorded for the id, or null when the id
            // is unknown or its list is empty.
            return _instances.ContainsKey(id) && _instances[id].Count > 0 ? _instances[id][0].GetComponentInChildren<T>() : null;
        }

        public T GetDisplayComponent<T>(string id, Vector3 displayPosition) where T : MonoBehaviour
        {
            if (_instances.ContainsKey(id))
            {
                for (var index = 0; index < _instances[id].Count; index++)
                {
                    var instance = _instances[id][index];
                    // Matches by Vector3 equality, so the position must be the one given to
                    // ShowDisplay; the first match wins.
                    if (instance.transform.position == displayPosition)
                        return instance.GetComponentInChildren<T>();
                }
            }

            return null;
        }

        public void HideDisplay(string id)
        {
            if (!_instances.ContainsKey(id))
                return;
            
            // Walks backwards so RemoveAt does not shift unvisited entries; the id stays in the
            // dictionary with an empty list.
            for (int index = _instances[id].Count - 1; index >= 0; index--)
            {
                _instances[id][index].Recycle();
                _instances[id].RemoveAt(index);
            }
        }

        public void HideDisplay(string id, Vector3 displayPosition)
        {
            if (!_instances.ContainsKey(id))
                return;

            for (int index = _instances[id].Count - 1; index >= 0; index--)
            {
                var instance = _instances[id][index];

                if (instance.transform.position == displayPosition)
                {
                    instance.Recycle();
                    _instances[id].RemoveAt(index);
                }
            }
        }

        #endregion

        #region Flashing Update

        /// <summary>
        /// UpdatesManager invokes this while it is registered. It runs whatever step _updateAction
        /// holds, which is an empty action at first.
        /// </summary>
        public void UpdateManager()
        {
            _updateAction();
        }
        
        protected void UpdateFlashingStep()
        {
            // Example from 0 with a step of 0.1: each call adds 0.1 and waits 0.05 s. After about
            // ten calls the value reaches 1, the step flips to -0.1 and the next call comes after
            // 0.5 s, and then the value counts down to 0 the same way.
            _flashingStep += _step;
            if (_flashingStep >= 1.0f || _flashingStep <= 0.0f)
            {
                _step *= -1f;
                WaitForSeconds(0.500f, UpdateFlashingStep);
            }
            else
            {
                WaitForSeconds(0.05f, UpdateFlashingStep);
            }            
        }

        public void WaitForSeconds(float time, Action callback)
        {
            // Replaces _updateAction with a timer. Once more than time seconds of frame time have
            // passed, the callback becomes the action and runs on the next UpdateManager call. A
            // new call restarts the timer and drops any pending callback.
            _timer = 0.0f;
            _updateAction = () => {
                _timer += Time.deltaTime;

                if (_timer > time)
                {
                    _updateAction = callback;
                }
            };
        }

        private void OnChangeGameStateEvent(GameStateChangedEvent eventData)
        {
            // Flashing pauses while the world map is not shown. On return it restarts from the
            // current step and registers the update again.
            if (eventData.ActiveGameState != GameStateEnum.WORLD_MAP)
            {
                UpdatesManager.RemoveUpdate(UpdateManager);
            }
            else
            {
                _updateAction = UpdateFlashingStep;
                UpdatesManager.AddUpdate(UpdateManager, this);
            }
        }

        #endregion

        #region Fields

        [SerializeField] private WorldMapDisplay _ownDisplay;
        [SerializeField] private WorldMapDisplay _enemyDisplay;
        [SerializeField] private WorldMapDisplay _allyDisplay;
        [SerializeField] private WorldMapDisplay _outlanderDisplay;
        [SerializeField] private WorldMapDisplay _unknownDisplay;
        [SerializeField] private WorldMapDisplay _mercenaryDisplay;
        [SerializeField] private WorldMapDisplay _veinDisplay;

        /// <summary>
        /// For each attribution, holds the serialized template first, then every pooled display
        /// taken from it.
        /// </summary>
        private readonly Dictionary<Attribution, List<WorldMapDisplay>> _managedDisplays = new Dictionary<Attribution, List<WorldMapDisplay>>();
        private readonly Dictionary<string, List<GameObject>> _instances = new Dictionary<string, List<GameObject>>();
        private float _step = 0.1f;
        private float _flashingStep;
        private float _timer;
        /// <summary>
        /// Starts as an empty action, so UpdateManager does nothing before the first world map
        /// state event.
        /// </summary>
        private Action _updateAction = () => { };

        #endregion
    }
}
