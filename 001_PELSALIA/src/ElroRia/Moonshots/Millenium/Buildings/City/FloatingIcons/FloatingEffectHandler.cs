/*
 * Base component that shows at most one pooled floating effect above its object, with the action
 * chosen by a subclass through GetActiveAction. Start resets the action, lets the subclass
 * subscribe, and then runs OnInitialized, which by default calls UpdateData to apply the first
 * action. OnDestroy unsubscribes and returns the effect to the pool. FloatingEffectParameters maps
 * each action type to a prefab and a priority.
 */
using System;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Moonshots.Millenium.Buildings.City.FloatingIcons
{
    public abstract class FloatingEffectHandler : MoonshotsMonoBehaviour
    {
        #region Fields

        protected FloatingActionType CurrentActionType { get; private set; }

        [SerializeField] protected Transform _effectParentTransform;
        [SerializeField] protected FloatingEffectParameters _effectParameters;
        [SerializeField] protected Vector3 _localPosition = new Vector3(0, 8f, 0);

        protected GameObject _poolObjectReference;

        #endregion

        private void Start()
        {
            CurrentActionType = FloatingActionType.None;
            AddListeners();
            OnInitialized();
        }

        protected virtual void OnInitialized()
        {
            UpdateData();
        }

        protected virtual void AddListeners()
        {
        }

        protected virtual void RemoveListeners()
        {
        }

        protected void UpdateData()
        {
            FloatingActionType actionType = GetActiveAction(out var forceRemovePrevious);
            HandleEffect(actionType, forceRemovePrevious);
        }

        protected abstract FloatingActionType GetActiveAction(out bool forceRemovePrevious);

        /// <summary>
        /// Keeps the current effect for the same action. A different action replaces it only when
        /// forced or strictly higher in priority; otherwise CurrentActionType is unchanged.
        /// Example: current priority 5 and new priority 3 without force changes nothing. None
        /// always clears the effect.
        /// </summary>
        public void HandleEffect(FloatingActionType actionType, bool forceRemovePrevious = false)
        {
            var shouldEffectBeActive = actionType != FloatingActionType.None;

            if (shouldEffectBeActive)
            {
                if (actionType != CurrentActionType)
                {
                    if (forceRemovePrevious || IsPriorityHigher(actionType, CurrentActionType))
                    {
                        RemoveEffect();
                        CurrentActionType = actionType;
                        SetObjectFromPool(CurrentActionType);
                    }
                }
            }
            else
            {
                CurrentActionType = FloatingActionType.None;
                RemoveEffect();
            }
        }

        /// <summary>
        /// Looks up both types, so the current type, which is None at start, needs an entry in
        /// _effectParameters.
        /// </summary>
        protected bool IsPriorityHigher(FloatingActionType actionType1, FloatingActionType actionType2)
        {
            return _effectParameters[actionType1].Priority > _effectParameters[actionType2].Priority;
        }

        /// <summary>
        /// A null prefab shows nothing while CurrentActionType still records the action. The effect
        /// is placed once at this object's position plus _localPosition, which is 8 units up by
        /// default.
        /// </summary>
        private void SetObjectFromPool(FloatingActionType actionType)
        {
            GameObject effectPrefab = _effectParameters[actionType].EffectPrefab;
            if (effectPrefab != null)
            {
                _poolObjectReference = effectPrefab.GetPoolObject();
                _poolObjectReference.transform.position = gameObject.transform.position + _localPosition;
            }
        }

        private void OnDestroy()
        {
            RemoveListeners();
            RemoveEffect();
        }

        private void RemoveEffect()
        {
            if (_poolObjectReference != null)
            {
                _poolObjectReference.gameObject.Recycle();
                // Cleared so that a second call, such as from OnDestroy after a None update, does
                // nothing.
                _poolObjectReference = null;
            }
        }
    }


    [Serializable]
    public sealed class FloatingActionConfig
    {
        public GameObject EffectPrefab;
        public int Priority;
    }

    [Serializable]
    public class FloatingEffectKeyValuePair : SerializedKeyValuePair<FloatingActionType, FloatingActionConfig>
    {
    }

    [Serializable]
    public class FloatingEffectParameters : SerializedDictionaryScriptableObject<FloatingEffectKeyValuePair,
        FloatingActionType, FloatingActionConfig>
    {
    }
}
